/*
 * Migrates the links between memorized transactions and schedules. CopyFromEx takes a
 * MemorizedTransScheduleExDAO and maps both of its old IDs, the schedule through ScheduleMaps and
 * the transaction through TransactionsMaps, to their new values. PrepareInsertSQL then writes both
 * as plain numbers. Exceptions are logged and turned into a false result or an unchanged SQL
 * string.
 */
using System;
using System.Data.OleDb;
using JalroLin.Utilities;


namespace JalroLin.Data.DAO
{
	public class MemorizedTransScheduleDAO: DAO
	{
		/// Table names.
		private const string TABLE_MTSC = "MemorizedTransSchedule";

		/// Column Names.
		private const string FLD_MTSC_SCID	  = "ScheduleID";
		private const string FLD_MTSC_TRANSID = "TransactionID";

		/// 
		/// Private Default No argument Constructor 
		/// 
		private MemorizedTransScheduleDAO(): base()  {}

		/// 
		/// Public argument constructor.
		/// 
		/// Data access object base class.
		public MemorizedTransScheduleDAO( DAO daox ) : base( daox ) {}

		public long ScheduleID
		{
			get;
			set;
		}

		public long TransactionID
		{
			get;
			set;
		}

		/// 
		/// Reset.
		/// 
		protected override void Reset()
		{
			ScheduleID		= 0;
			TransactionID   = 0;
		}

		/// 
		/// Copy from.
		/// 
		protected override bool CopyFromEx( DAO dao )
		{
			bool bOK = false;
			MemorizedTransScheduleExDAO dbMTSex = null;

			try
			{
				dbMTSex = dao as MemorizedTransScheduleExDAO;
				// Both keys are old numeric IDs and have no null checks, so each needs an entry in
				// its map for the copy to count as successful.
				ScheduleID		= Convert.ToInt64( Upgrader.Instance.Mappings.ScheduleMaps[ dbMTSex.ScheduleID ] );
				TransactionID	= Convert.ToInt64( Upgrader.Instance.Mappings.TransactionsMaps[ dbMTSex.TransactionID ] );
				
				bOK = true;
			}
			catch ( Exception exp )
			{
				Upgrader.Instance.Log( LogMode.Error, "[MemorizedTransScheduleDAO::CopyFromEx] " + exp.Message );
			}
			return bOK;
		}

		/// 
		/// Prepare insert SQL.
		/// 
		protected override void PrepareInsertSQL( ref string strSQL )
		{
			try
			{
				// Both columns are always written; for example schedule 4 and transaction 20 give
				// "VALUES ( 4, 20 )".
				strSQL = 
					"INSERT INTO MemorizedTransSchedule( ScheduleID, TransactionID ) VALUES ( " +
					ScheduleID + ", " +  TransactionID + " )";
			}
			catch ( Exception exp )
			{
				Upgrader.Instance.Log( LogMode.Error, "[MemorizedTransScheduleDAO::PrepareInsertSQL] " + exp.Message );
			}

		}
	}
}
