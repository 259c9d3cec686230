/*
 * Migrates hybrid transaction header rows, which link a transaction to its source account and
 * envelope. CopyFromEx maps the old transaction ID and the source names of a HybridTransExDAO to
 * new IDs through Upgrader.Instance.Mappings. PrepareInsertSQL writes only the IDs greater than
 * zero. Failures in either method are logged instead of thrown.
 */
using System;
using System.Data.OleDb;
using JalroLin.Utilities;

namespace JalroLin.Data.DAO
{
	public class HybridTransDAO: DAO
	{
		/// Table names.
		private const string TABLE_HT	 = "HybridTrans";

		/// Column Names.
		private const string FLD_HT_TRANSID   = "TransactionID";
		private const string FLD_HST_ACTID    = "SourceAccountID";
		private const string FLD_HST_ENVID    = "SourceEnvelopeID";
		
		private HybridTransDAO(): base()  {}

		public HybridTransDAO( DAO daox ) : base( daox ) {}


		public long TransactionID
		{
			get;
			set;
		}

		public long SourceAccountID
		{
			get;
			set;
		}

		public long SourceEnvelopeID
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
			SourceAccountID   = 0;
			SourceEnvelopeID  = 0;
		}

		protected override bool CopyFromEx( DAO dao )
		{
			bool bOK = false;
			HybridTransExDAO dbHybridEx = null;

			try
			{
				dbHybridEx = dao as HybridTransExDAO;
				// The transaction is mapped without a null check. The account and envelope are
				// looked up only when a name is present, otherwise they stay at zero after Reset.
				TransactionID		= Convert.ToInt64( Upgrader.Instance.Mappings.TransactionsMaps[ dbHybridEx.TransactionID ] );
				if( dbHybridEx.SourceAccountName != null )
				{
					SourceAccountID		= Convert.ToInt64( Upgrader.Instance.Mappings.AccountsMaps[ dbHybridEx.SourceAccountName ] );
				}
				if( dbHybridEx.SourceEnvelopeName != null )
				{
					SourceEnvelopeID	= Convert.ToInt64( Upgrader.Instance.Mappings.EnvelopesMaps[  dbHybridEx.SourceEnvelopeName ] );
				}
				
				bOK = true;
			}
			catch ( Exception exp )
			{
				Upgrader.Instance.Log( LogMode.Error, "[BudgetsDAO::CopyFromEx] " + exp.Message );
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
				// There is no always-present column to anchor the commas, so each included column
				// is given a leading ", " only when an earlier column was included. Example:
				// TransactionID 0, SourceAccountID 4, SourceEnvelopeID 9 gives "INSERT INTO
				// HybridTrans( SourceAccountID, SourceEnvelopeID ) VALUES ( 4, 9 )". When all
				// three are zero, both lists are empty.
				strSQL = 
					"INSERT INTO HybridTrans( " + 
					( 0 < TransactionID ? "TransactionID" : "" ) +
					( 0 < SourceAccountID ? ( 0 < TransactionID ? ", " : "" ) + FLD_HST_ACTID : "" ) +
					( 0 < SourceEnvelopeID ? ( 0 < TransactionID || 0 < SourceAccountID ? ", " : "" ) + "SourceEnvelopeID" : "" ) +
					" ) VALUES ( " +
					( 0 < TransactionID ? "" + TransactionID : "" ) + 
					( 0 < SourceAccountID ? ( 0 < TransactionID ? ", " : "" ) + SourceAccountID : "" ) +
					( 0 < SourceEnvelopeID ? ( 0 < TransactionID || 0 < SourceAccountID ? ", " : "" ) + SourceEnvelopeID : "" ) +
					" )";
			}
			catch ( Exception exp )
			{
				Upgrader.Instance.Log( LogMode.Error, "[BudgetsDAO::PrepareInsertSQL] " + exp.Message );
			}
		}
	}
}
