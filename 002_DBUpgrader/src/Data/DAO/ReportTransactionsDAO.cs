/*
 * Migrates the per-report transaction type settings. CopyFromEx takes a ReportTransactionsExDAO,
 * maps its report name through ReportsMaps to a new ReportID, and copies the four type codes
 * unchanged. ReportID is the only key this class uses: PrepareSelectSQL and PrepareUpdateSQL both
 * match rows on it, and ReadDbValues reads back only that column. PrepareInsertSQL and
 * PrepareUpdateSQL write the same four codes, so either can store the copied settings.
 */
using System;
using System.Data.OleDb;
using JalroLin.Utilities;

namespace JalroLin.Data.DAO
{
	public class ReportTransactionsDAO: DAO
	{
		/// Table names.
		public const string TABLE_RTRANS = "ReportTransactions";

		/// Column Names.
		private const string FLD_RTRANS_REPID = "ReportID";

		/// 
		/// Deposit Type field. 
		/// 
		private const string FLD_RTRANS_DEP   = "DepositType";

		/// 
		/// Reduction Type filed.
		/// 
		private const string FLD_RTRANS_RED   = "ReductionType";

		/// 
		/// Transfer Type field.
		/// 
		private const string FLD_RPTRANS_TRANS = "TransferType";

		/// 
		/// Status Type field.
		/// 
		private const string FLD_RPTRANS_STS = "StatusType";

		/// 
		/// Private Default No argument Constructor 
		/// 
		private ReportTransactionsDAO() : base()  {}

		/// 
		/// Public argument constructor.
		/// 
		/// Data access object base class.
		public ReportTransactionsDAO( DAO daox ) : base( daox ) {}

		public long ReportID
		{
			get;
			set;
		}

		public int DepositType
		{
			get;
			set;
		}

		public int ReductionType
		{
			get;
			set;
		}

		public int TransferType
		{
			get;
			set;
		}

		public int StatusType
		{
			get;
			set;
		}

		/// 
		/// Reset.
		/// 
		protected override void Reset()
		{
			ReportID		= 0;
			DepositType		= 0;
			ReductionType	= 0;
			TransferType	= 0;
			StatusType		= 0;
		}		

		/// 
		/// Copy from.
		/// 
		protected override bool CopyFromEx( DAO dao )
		{
			bool bOK = false;
			ReportTransactionsExDAO dbRepTrans = null;

			try
			{
				dbRepTrans = dao as ReportTransactionsExDAO;

				// Without a name, ReportID keeps its current value (zero after Reset), and the
				// select, insert and update would all use that value.
				if( dbRepTrans.ReportName != null )
				{
					ReportID = Convert.ToInt64( Upgrader.Instance.Mappings.ReportsMaps[ dbRepTrans.ReportName ] );
				}

				DepositType		= dbRepTrans.DepositType;
				ReductionType	= dbRepTrans.ReductionType;
				TransferType	= dbRepTrans.TransferType;
				StatusType		= dbRepTrans.StatusType;

				bOK = true;
			}
			catch ( Exception exp )
			{
				Upgrader.Instance.Log( LogMode.Error, "[ReportTransactionsDAO::CopyFromEx] " + exp.Message );
			}

			return bOK;
		}

		/// 
		/// Select SQL.
		/// 
		protected override void PrepareSelectSQL( ref string strSQL )
		{
			// Selects every row for the current ReportID; for example, ReportID 6 gives "... WHERE
			// ReportID = 6".
			strSQL = "SELECT * FROM ReportTransactions WHERE ReportID = " + ReportID;		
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
				// Only ReportID is read from a selected row. DepositType, ReductionType,
				// TransferType and StatusType keep the values they already had.
				dbValue	= dbReader[ FLD_RTRANS_REPID ];
				if( IsValidObj( dbValue ) )
				{
					ReportID = Convert.ToInt64( dbValue );
				}				
				bOK = true;
			}
			catch ( Exception exp )
			{
				Upgrader.Instance.Log( LogMode.Error, "[ReportTransactionsDAO::ReadDbValues] " + exp.Message );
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
				// All five values are ints, so they are concatenated directly without quoting, for
				// example "VALUES ( 6, 1, 0, 1, 2 )".
				strSQL = 
                    "INSERT INTO ReportTransactions( ReportID, " +
                    "DepositType, " +
                    "ReductionType, " +
                    "TransferType, " +
                    "StatusType ) VALUES ( " +
					ReportID + ", " + 
					DepositType + ", " +
					ReductionType + ", " +
					TransferType + ", " +
					StatusType + " )";
			}
			catch ( Exception exp )
			{
				Upgrader.Instance.Log( LogMode.Error, "[ReportTransactionsDAO::PrepareInsertSQL] " + exp.Message );
			}
		}

		/// 
		/// Update.
		/// 
		protected override bool PrepareUpdateSQL( ref string strSQL )
		{
			try
			{
                // Updates every row matching ReportID with the four type codes; ReportID itself is
                // not changed.
                strSQL =
					"UPDATE ReportTransactions SET DepositType = " + DepositType +
					", ReductionType = " + ReductionType +
					", TransferType = " + TransferType +
					", StatusType = " + StatusType +
					" WHERE ReportID = " + ReportID;
			}
			catch ( Exception exp )
			{
				Upgrader.Instance.Log( LogMode.Error, "[ReportTransactionsDAO::PrepareUpdateSQL] " + exp.Message );
			}

			// Returns true whether or not building the string threw; an exception is only logged.
			return true;
		}		
	}
}
