/*
 * Reads rows from the old ReportAmounts table, which store a report by name together with an
 * amount condition. ReadDbValues copies the current reader row's columns into typed properties:
 * IDs to long, the type and join codes to int, and the amount to double. Values that IsValidObj
 * rejects are skipped, and any exception is logged and returns false.
 */
using System;
using System.Data.OleDb;
using JalroLin.Utilities;


namespace JalroLin.Data.DAO
{
	public class ReportAmountsExDAO: DAO
	{
		/// Table names.
		public const string TABLE_RPAMT_EX = "ReportAmounts";

		/// Column Names.
		private const string FLS_RPAMTX_ID	   = "ReportAmountID";
		private const string FLD_RPAMTX_NAME   = "ReportName";
		private const string FLD_RPAMTX_CTYPE  = "ConditionType";
		private const string FLD_RPAMTX_CAMT   = "ConditionAmount";
		private const string FLD_RPAMTX_CJOIN  = "ConditionJoin";

		public long ReportAmountID
		{
			get;
			set;
		}

		public string ReportName
		{
			get;
			set;
		}

		public int ConditionType
		{
			get;
			set;
		}

		public double ConditionAmount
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
			// ReportAmountID is not included in the reset, so it keeps whatever value it last held
			// until ReadDbValues sets it again.
			ReportName		= null;
			ConditionType	= 0;
			ConditionAmount	= 0;
			ConditionJoin	= 0;		
		}

		/// 
		/// Read values from database.
		/// 
		protected override bool ReadDbValues( OleDbDataReader dbReader )
		{
			bool bOK = false;
			Object dbValue = null;
			
			try
			{
				dbValue	= dbReader[ FLS_RPAMTX_ID ];
				if( IsValidObj( dbValue ) )
				{
					ReportAmountID = Convert.ToInt64( dbValue );
				}				

				dbValue = dbReader[ FLD_RPAMTX_NAME ];
				if( IsValidObj( dbValue ) )
				{
					ReportName = Convert.ToString( dbValue );
				}				
				
				dbValue = dbReader[ FLD_RPAMTX_CTYPE ];
				if( IsValidObj( dbValue ) )
				{
					// The codes are stored as plain ints and are not interpreted here; they are
					// passed on exactly as read.
					ConditionType = Convert.ToInt32( dbValue );
				}
				
				dbValue = dbReader[ FLD_RPAMTX_CAMT ];
				if( IsValidObj( dbValue ) )
				{
					ConditionAmount = Convert.ToDouble( dbValue );
				}
				
				dbValue = dbReader[ FLD_RPAMTX_CJOIN ];
				if( IsValidObj( dbValue ) )
				{
					ConditionJoin = Convert.ToInt32( dbValue );
				}
				
				bOK = true;
			}
			catch ( Exception exp )
			{
				Upgrader.Instance.Log( LogMode.Error, "[ReportAmountsExDAO:ReadDbValues] " + exp.Message );
			}

			return bOK;
		}
	}
}
