/*
 * Migrates hybrid sub-transaction rows. CopyFromEx takes a HybridSubTransExDAO from the old
 * database and maps its old transaction ID and its target account and envelope names to new IDs
 * through Upgrader.Instance.Mappings, copying Amount, Tag and CR unchanged. PrepareInsertSQL
 * builds the INSERT from the result, and SetID stores the ID it is given as SubTransactionID. A
 * failed lookup is logged and makes CopyFromEx return false.
 */
using System;
using System.Data.OleDb;
using JalroLin.Utilities;

namespace JalroLin.Data.DAO
{
	public class HybridSubTransDAO: DAO
	{
		/// Table names.
		private const string TABLE_HST	 = "HybridSubTrans";

		/// Column Names.
		private const string FLD_HST_SUBTRANS_ID   = "SubTransactionID";
		private const string FLD_HST_TRANSID   = "TransactionID";
		private const string FLD_HST_ACTID    = "TargetAccountID";
		private const string FLD_HST_ENVID    = "TargetEnvelopeID";
		private const string FLD_HST_AMT      = "Amount";
		private const string FLD_HST_TAG      = "Tag";
		private const string FLD_HST_CR       = "CR";

		/// 
		/// Private Default No argument Constructor 
		/// 
		private HybridSubTransDAO(): base()  {}

		/// 
		/// Public argument constructor.
		/// 
		/// Data access object base class.
		public HybridSubTransDAO( DAO daox ) : base( daox ) {}

		public long SubTransactionID
		{
			get;
			set;
		}

		public long TransactionID
		{
			get;
			set;
		}

		public long TargetAccountID
		{
			get;
			set;
		}

		public long TargetEnvelopeID
		{
			get;
			set;
		}

		public double Amount
		{
			get;
			set;
		}

		public string Tag
		{
			get;
			set;
		}

		public string CR
		{
			get;
			set;
		}

		/// 
		/// Reset
		/// 
		protected override void Reset()
		{
			TransactionID	  = 0;
			TargetAccountID   = 0;
			TargetEnvelopeID  = 0;
			Amount			  = 0;
			Tag				  = null;
			CR				  = null;
		}

		/// 
		/// Copy from.
		/// 
		protected override bool CopyFromEx( DAO dao )
		{
			bool bOK = false;
			HybridSubTransExDAO dbHybridEx = null;

			try
			{
				dbHybridEx = dao as HybridSubTransExDAO;
				// Cleared because the inserted row gets a fresh key, delivered through SetID.
				SubTransactionID = 0;

				TransactionID		= Convert.ToInt64( Upgrader.Instance.Mappings.TransactionsMaps[ dbHybridEx.TransactionID ] );
				// Null names skip the lookup, so the target ID stays at zero after Reset and
				// PrepareInsertSQL leaves that column out.
				if( dbHybridEx.TargetAccountName != null )
				{
					TargetAccountID		= Convert.ToInt64( Upgrader.Instance.Mappings.AccountsMaps[ dbHybridEx.TargetAccountName ] );
				}
				if( dbHybridEx.TargetEnvelopeName != null )
				{
					TargetEnvelopeID	= Convert.ToInt64( Upgrader.Instance.Mappings.EnvelopesMaps[  dbHybridEx.TargetEnvelopeName ] );
				}
				Amount				= dbHybridEx.Amount;
				Tag				    = dbHybridEx.Tag;
				CR					= dbHybridEx.CR;
				
				bOK = true;
			}
			catch ( Exception exp )
			{
				Upgrader.Instance.Log( LogMode.Error, "[HybridSubTransDAO::CopyFromEx] " + exp.Message );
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
				// Unlike ArchiveTransactionsDAO, TransactionID is optional here as well: each ID
				// column appears only when greater than zero. Amount, Tag and CR are always
				// written, and the strings are quoted after PrepareSQLString. Example:
				// TransactionID 5, TargetAccountID 0, TargetEnvelopeID 8 gives "INSERT INTO
				// HybridSubTrans( TransactionID, TargetEnvelopeID, Amount, Tag, CR ) VALUES ( 5,
				// 8, ...".
				strSQL = 
					"INSERT INTO HybridSubTrans( " +
					( 0 < TransactionID ? "TransactionID, " : "" ) +
					( 0 < TargetAccountID ? "TargetAccountID, " : "" ) +
					( 0 < TargetEnvelopeID ? "TargetEnvelopeID, " : "" ) +
					"Amount, Tag, CR ) VALUES ( " +
					( 0 < TransactionID ? TransactionID + ", " : "" ) +
					( 0 < TargetAccountID ? TargetAccountID + ", " : "" ) +
					( 0 < TargetEnvelopeID ? TargetEnvelopeID + ", " : "" )	+
					PrepareSQLNumber( Amount ) + ", '" + PrepareSQLString( Tag ) + "', '" + PrepareSQLString( CR ) + "' )";
			}
			catch ( Exception exp )
			{
				Upgrader.Instance.Log( LogMode.Error, "[HybridSubTransDAO::PrepareInsertSQL] " + exp.Message );
			}
		}
		
		protected override void SetID( long lID )
		{
			SubTransactionID	= lID;
		}

	}
}
