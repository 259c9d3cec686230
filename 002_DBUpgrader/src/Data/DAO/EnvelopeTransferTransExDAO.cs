/*
 * Reads rows from the old database's EnvelopeTransferTrans table, where source and target
 * envelopes are given by name. ReadDbValues fills one property per column from the current reader
 * row and skips values IsValidObj rejects, leaving those properties as Reset or an earlier row
 * left them. A missing column or a failed conversion is logged, and the method returns false.
 */
using System;
using System.Data.OleDb;
using JalroLin.Utilities;


namespace JalroLin.Data.DAO
{
	public class EnvelopeTransferTransExDAO: DAO
	{
		/// Table names.
		public const string TABLE_ETT_EX	 = "EnvelopeTransferTrans";

		/// Column Names.
		private const string FLD_ETTX_SUBTRANSID   = "SubTransactionID";
		private const string FLD_ETTX_TRANSID   = "TransactionID";
		private const string FLD_ETTX_SRC_ENVNAME= "SourceEnvelopeName";
		private const string FLD_ETTX_TRG_ENVNAME= "TargetEnvelopeName";
		private const string FLD_ETTX_AMT	  = "Amount";
		private const string FLD_ETTX_TAG	  = "Tag";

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

		public string SourceEnvelopeName
		{
			get;
			set;
		}

		public string TargetEnvelopeName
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
		
		/// 
		/// Reset.
		/// 
		protected override void Reset()
		{
			TransactionID	   = 0;
			SourceEnvelopeName = null;
			TargetEnvelopeName = null;
			Amount			   = 0;
			Tag				   = null;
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
				dbValue = dbReader[ FLD_ETTX_SUBTRANSID ];
					if( IsValidObj( dbValue ) )
				{
					SubTransactionID = Convert.ToInt64( dbValue );
				}				

				dbValue = dbReader[ FLD_ETTX_TRANSID ];
				if( IsValidObj( dbValue ) )
				{
					TransactionID = Convert.ToInt64( dbValue );
				}				

				// The order of the reads does not matter, because each column is looked up by name
				// rather than by position.
				dbValue = dbReader[ FLD_ETTX_TRG_ENVNAME ];
				if( IsValidObj( dbValue ) )
				{
					TargetEnvelopeName = Convert.ToString( dbValue );
				}
				
				dbValue = dbReader[ FLD_ETTX_SRC_ENVNAME ];
				if( IsValidObj( dbValue ) )
				{
					SourceEnvelopeName = Convert.ToString( dbValue );
				}
				
				dbValue = dbReader[ FLD_ETTX_AMT ];
				if( IsValidObj( dbValue ) )
				{
					Amount = Convert.ToDouble( dbValue );
				}				

				dbValue = dbReader[ FLD_ETTX_TAG ];
				if( IsValidObj( dbValue ) )
				{
					// Tag is kept as text with no mapping; only the envelope names need
					// translating to IDs downstream.
					Tag = Convert.ToString( dbValue );
				}				
				
				bOK = true;
			}
			catch ( Exception exp )
			{
				Upgrader.Instance.Log( LogMode.Error, "[EnvelopeTransferTransExDAO::ReadDbValues] " + exp.Message );
			}

			return bOK;
		}
	}
}
