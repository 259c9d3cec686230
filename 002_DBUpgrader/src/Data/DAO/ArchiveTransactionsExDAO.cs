/*
 * Reads rows from the old database's ArchiveTransactions table, where the source account and
 * envelope are stored by name rather than by ID. ReadDbValues copies each column of the current
 * reader row into a property, skipping any value that IsValidObj rejects, so that property keeps
 * its earlier value. The filled object is what ArchiveTransactionsDAO.CopyFromEx later maps to new
 * IDs.
 */
using System;
using System.Data.OleDb;
using JalroLin.Utilities;


namespace JalroLin.Data.DAO
{
	public class ArchiveTransactionsExDAO: DAO
	{
		/// Table names.
		public const string TABLE_ARCHTRANS_EX	 = "ArchiveTransactions";

		/// Column Names.
		private const string FLD_ARCHTRANSX_SUB_TRANSID   = "SubTransactionID";
		private const string FLD_ARCHTRANSX_TRANSID   = "TransactionID";
		private const string FLD_ARCHTRANSX_ARCHIVEID = "ArchiveID";
		private const string FLD_ARCHTRANSX_SRC_ACTNAME = "SourceAccountName";
		private const string FLD_ARCHTRANSX_SRC_ENVNAME = "SourceEnvelopeName";
		private const string FLD_ARCHTRANSX_AMT	  = "Amount";
		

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

		/// <summary>
		/// Null after Reset when the column was rejected; ArchiveTransactionsDAO then skips the
		/// account lookup and omits the column.
		/// </summary>
		public string SourceAccountName
		{
			get;
			set;
		}

		public string SourceEnvelopeName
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
			SourceEnvelopeName	= null;
			SourceAccountName	= null;
			ArchiveID			= Guid.Empty;
			Amount			  	= 0;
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
				// Columns are read by name, so a missing column throws. The exception is logged
				// and the method returns false, with the properties read before it already set.
				dbValue = dbReader[ FLD_ARCHTRANSX_SUB_TRANSID ];
					if( IsValidObj( dbValue ) )
				{
					SubTransactionID = Convert.ToInt64( dbValue );
				}				

				dbValue = dbReader[ FLD_ARCHTRANSX_TRANSID ];
				if( IsValidObj( dbValue ) )
				{
					TransactionID = Convert.ToInt64( dbValue );
				}				

				dbValue = dbReader[ FLD_ARCHTRANSX_SRC_ACTNAME ];
				if( IsValidObj( dbValue ) )
				{
					SourceAccountName = Convert.ToString( dbValue );
				}
				
				dbValue = dbReader[ FLD_ARCHTRANSX_SRC_ENVNAME ];
				if( IsValidObj( dbValue ) )
				{
					SourceEnvelopeName = Convert.ToString( dbValue );
				}
				
				dbValue = dbReader[ FLD_ARCHTRANSX_AMT ];
				if( IsValidObj( dbValue ) )
				{
					Amount = Convert.ToDouble( dbValue );
				}				

				dbValue = dbReader[ FLD_ARCHTRANSX_ARCHIVEID ];
				if( IsValidObj( dbValue ) )
				{
					// This is a direct cast, not a Convert call, so the provider must return a
					// Guid here; any other type throws and the method returns false.
					ArchiveID = (Guid)dbValue;
				}				

				bOK = true;
			}
			catch ( Exception exp )
			{
				Upgrader.Instance.Log( LogMode.Error, "[ArchiveTransactionsExDAO::ReadDbValues] " + exp.Message );
			}

			return bOK;
		}
	}
}
