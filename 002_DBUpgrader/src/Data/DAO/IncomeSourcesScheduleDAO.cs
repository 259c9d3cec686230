/*
 * Migrates the links between income sources and schedules. CopyFromEx takes an
 * IncomeSourcesScheduleExDAO and maps its old schedule ID through ScheduleMaps and its income
 * source name through IncomeSourcesMaps to new IDs. PrepareInsertSQL always writes both columns.
 * Exceptions are logged, and CopyFromEx then returns false.
 */
using System;
using System.Data.OleDb;
using JalroLin.Utilities;

namespace JalroLin.Data.DAO
{
	public class IncomeSourcesScheduleDAO: DAO
	{
		/// Table names.
		private const string TABLE_ISS		 = "IncomeSourcesSchedule";

		/// Column Names.
		private const string FLD_ISS_SCID    = "ScheduleID";
		private const string FLD_ISS_ISID    = "IncomeSourceID";
		
		/// 
		/// Private Default No argument Constructor 
		/// 
		private IncomeSourcesScheduleDAO(): base()  {}

		/// 
		/// Public argument constructor.
		/// 
		/// Data access object base class.
		public IncomeSourcesScheduleDAO( DAO daox ) : base( daox ) {}

		public long ScheduleID
		{
			get;
			set;
		}

		public long IncomeSourceID
		{
			get;
			set;
		}

		/// 
		/// Reset.
		/// 
		protected override void Reset()
		{
			ScheduleID			= 0;
			IncomeSourceID		= 0;
		}

		/// 
		/// Copy from.
		/// 
		protected override bool CopyFromEx( DAO dao )
		{
			bool bOK = false;
			IncomeSourcesScheduleExDAO dbISSEx = null;

			try
			{
				dbISSEx = dao as IncomeSourcesScheduleExDAO;
				if( dbISSEx != null )
				{
					// The schedule is looked up by its old numeric ID, while the income source
					// below is looked up by name.
					ScheduleID = Convert.ToInt64( Upgrader.Instance.Mappings.ScheduleMaps[ dbISSEx.ScheduleID ] );
				}
				// A null name skips the lookup, leaving IncomeSourceID at zero after Reset; that
				// zero is still inserted, because PrepareInsertSQL has no optional columns.
				if( dbISSEx.IncomeSourceName != null )
				{
					IncomeSourceID		= Convert.ToInt64( Upgrader.Instance.Mappings.IncomeSourcesMaps[ dbISSEx.IncomeSourceName ] );
				}
				
				bOK = true;
			}
			catch ( Exception exp )
			{
				Upgrader.Instance.Log( LogMode.Error, "[IncomeSourcesScheduleDAO::CopyFromEx] " + exp.Message );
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
				// Both IDs are written as bare numbers with no quoting or omission, for example
				// "VALUES ( 12, 3 )".
				strSQL = 
					"INSERT INTO IncomeSourcesSchedule( ScheduleID, IncomeSourceID ) VALUES ( " +
					ScheduleID  + ", " + IncomeSourceID + " )";
			}
			catch ( Exception exp )
			{
				Upgrader.Instance.Log( LogMode.Error, "[IncomeSourcesScheduleDAO::PrepareInsertSQL] " + exp.Message );
			}
		}
	}
}
