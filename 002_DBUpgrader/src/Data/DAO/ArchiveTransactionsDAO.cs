/*
 * Writes archived sub-transaction rows into the upgraded database. CopyFromEx takes an
 * ArchiveTransactionsExDAO read from the old database and turns its old transaction ID and its
 * account and envelope names into new IDs through the shared Upgrader.Instance.Mappings tables.
 * PrepareInsertSQL then builds the INSERT from those properties, and SetID stores the ID it is
 * given as SubTransactionID. Any exception during the lookups is logged and makes CopyFromEx
 * return false.
 */
using System;
using System.Data.OleDb;
using JalroLin.Utilities;


namespace JalroLin.Data.DAO
{
	public class ArchiveTransactionsDAO: DAO
	{
		/// Table names.
		private const string TABLE_ARCHTRANS	 = "ArchiveTransactions";

		/// Column Names.
		private const string FLD_ARCHTRANS_SUB_TRANSID   = "SubTransactionID";
		private const string FLD_ARCHTRANS_TRANSID   = "TransactionID";
		private const string FLD_ARCHTRANS_ARCHIVEID = "ArchiveID";
		private const string FLD_ARCHTRANSX_SRC_ACTID = "SourceAccountID";
		private const string FLD_ARCHTRANSX_SRC_ENVID = "SourceEnvelopeID";
		private const string FLD_ARCHTRANSX_AMT	  = "Amount";
		
		/// 
		/// Private Default No argument Constructor 
		/// 
		private ArchiveTransactionsDAO()  {}

		/// 
		/// Public argument constructor.
		/// 
		/// Data access object base class.
		public ArchiveTransactionsDAO( DAO daox ) : base( daox ) {}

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

		public double Amount
		{
			get;
			set;
		}

		public Guid ArchiveID
		{
			get;
			set;
		}

		/// 
		/// Reset.
		/// 
		protected override void Reset()
		{
			TransactionID	  	= 0;
			SourceAccountID 	= 0;
			SourceEnvelopeID	= 0;
			ArchiveID			= Guid.Empty;
			Amount			  	= 0;
		}

		/// 
		/// Copy from.
		/// 
		protected override bool CopyFromEx( DAO dao )
		{
			bool bOK = false;
			ArchiveTransactionsExDAO dbArchiveTrans = null;

			try
			{
				dbArchiveTrans = dao as ArchiveTransactionsExDAO;
				// Zeroed because the new row's key does not come from the old row; it arrives
				// later through SetID.
				SubTransactionID = 0;

				// The old transaction ID is the key into TransactionsMaps, and the mapped value is
				// converted to long.
				TransactionID		= Convert.ToInt64( Upgrader.Instance.Mappings.TransactionsMaps[ dbArchiveTrans.TransactionID ] );
				// A null name skips the lookup and leaves the ID as it was (zero after Reset),
				// which PrepareInsertSQL reads as "omit this column".
				if( dbArchiveTrans.SourceAccountName != null )
				{
					SourceAccountID		= Convert.ToInt64( Upgrader.Instance.Mappings.AccountsMaps[ dbArchiveTrans.SourceAccountName ] );
				}
				if( dbArchiveTrans.SourceEnvelopeName != null )
				{
					SourceEnvelopeID	= Convert.ToInt64( Upgrader.Instance.Mappings.EnvelopesMaps[ dbArchiveTrans.SourceEnvelopeName ] );
				}
				ArchiveID			= dbArchiveTrans.ArchiveID;
				Amount				= dbArchiveTrans.Amount;
				
				bOK = true;
			}
			catch ( Exception exp )
			{
				Upgrader.Instance.Log( LogMode.Error, "[ArchiveTransactionsDAO::CopyFromEx] " + exp.Message );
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
				// Each optional column name and its value are added under the same test, so the
				// two lists stay aligned. IDs are written only when greater than zero, and
				// ArchiveID only when not Guid.Empty, in quotes. Example: TransactionID 7,
				// SourceAccountID 3, SourceEnvelopeID 0, empty ArchiveID gives "INSERT INTO
				// ArchiveTransactions ( TransactionID, SourceAccountID, Amount ) VALUES ( 7, 3, "
				// plus the PrepareSQLNumber form of Amount.
				strSQL = 
					"INSERT INTO ArchiveTransactions ( TransactionID, " +
					( 0 < SourceAccountID ? "SourceAccountID, " : "" ) +
					( 0 < SourceEnvelopeID ? "SourceEnvelopeID, " : "" ) +
					( Guid.Empty != ArchiveID ? "ArchiveID, " : "" ) +
					"Amount ) VALUES ( " +
					TransactionID + ", " +  
					( 0 < SourceAccountID ? SourceAccountID + ", " : "" )	+
					( 0 < SourceEnvelopeID ? SourceEnvelopeID + ", " : "" ) +
					( Guid.Empty != ArchiveID ? "'" + ArchiveID + "', " : "" )	+
					PrepareSQLNumber( Amount ) + " )";
			}
			catch ( Exception exp )
			{
				Upgrader.Instance.Log( LogMode.Error, "[ArchiveTransactionsDAO::PrepareInsertSQL] " + exp.Message );
			}
		}
		
		protected override void SetID( long lID )
		{
			SubTransactionID	= lID;
		}

	}
}
