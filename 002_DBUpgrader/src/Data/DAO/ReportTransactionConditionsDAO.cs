/*
 * Migrates report transaction filter conditions. CopyFromEx takes a
 * ReportTransactionConditionsExDAO, turns its report name into a new ReportID through ReportsMaps,
 * and copies the condition field name, value and join unchanged. PrepareInsertSQL builds the
 * INSERT without the row's own key. SetID stores the key it is given as
 * ReportTransactionConditionID. Exceptions are logged rather than thrown.
 */
using System;
using System.Data.OleDb;
using JalroLin.Utilities;

namespace JalroLin.Data.DAO
{
	public class ReportTransactionConditionsDAO: DAO
	{
		/// Table names.
		private const string TABLE_RPTC = "ReportTransactionConditions";

		/// Column Names.
		private const string FLD_RPTC_ID = "ReportTransactionConditionID";
		private const string FLD_RPTC_REPID = "ReportID";
		private const string FLD_RPTC_FLDNAME = "ConditionFieldName";
		private const string FLD_RPTC_FLDVAL = "ConditionFieldValue";
		private const string FLD_RPTC_JOIN = "ConditionJoin";

		/// 
		/// Private Default No argument Constructor 
		/// 
		private ReportTransactionConditionsDAO(): base()  {}

		/// 
		/// Public argument constructor.
		/// 
		/// Data access object base class.
		public ReportTransactionConditionsDAO( DAO daox ) : base( daox ) {}

		public long ReportTransactionConditionID
		{
			get;
			set;
		}

		public long ReportID
		{
			get;
			set;
		}

		public string ConditionFieldName
		{
			get;
			set;
		}

		public string ConditionFieldValue
		{
			get;
			set;
		}

		public int ConditionJoin
		{
			get;
			set;
		}

		/// 
		/// Reset.
		/// 
		protected override void Reset()
		{
			ReportID			= 0;
			ConditionFieldName	= null;
			ConditionFieldValue	= null;
			ConditionJoin		= 0;
		}

		protected override bool CopyFromEx( DAO dao )
		{
			bool bOK = false;
			ReportTransactionConditionsExDAO dbRTC = null;

			try
			{
				dbRTC = dao as ReportTransactionConditionsExDAO;

				// Cleared because the new row's key is not taken from the old data; it comes back
				// through SetID.
				ReportTransactionConditionID = 0;
				// A null report name skips the lookup, so ReportID stays at zero after Reset and
				// that zero is inserted.
				if( dbRTC.ReportName != null )
				{
					ReportID = Convert.ToInt64( Upgrader.Instance.Mappings.ReportsMaps[ dbRTC.ReportName ] );
				}
				ConditionFieldName	= dbRTC.ConditionFieldName;
				ConditionFieldValue = dbRTC.ConditionFieldValue;
				ConditionJoin		= dbRTC.ConditionJoin;

				bOK = true;
			}
			catch ( Exception exp )
			{
				Upgrader.Instance.Log( LogMode.Error, "[ReportTransactionConditionsDAO::CopyFromEx] " + exp.Message );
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
                // ReportID is written as a bare number, the two condition strings are quoted after
                // PrepareSQLString, and ConditionJoin goes through PrepareSQLNumber.
                // ReportTransactionConditionID is left out of the column list.
                strSQL = 
                    "INSERT INTO ReportTransactionConditions ( ReportID, " +
                    "ConditionFieldName, ConditionFieldValue, ConditionJoin ) VALUES ( " +
					ReportID + ", '" + PrepareSQLString( ConditionFieldName )  + "', '" +
					PrepareSQLString( ConditionFieldValue ) + "', " + PrepareSQLNumber( ConditionJoin ) + " )";
			}
			catch ( Exception exp )
			{
				Upgrader.Instance.Log( LogMode.Error, "[ReportTransactionConditionsDAO::PrepareInsertSQL] " + exp.Message );
			}
		}
		
		protected override void SetID( long lID )
		{
			ReportTransactionConditionID	= lID;
		}
	}
}
