/*
 * Reads one NormalTrans row, keeping the source account as a name beside the transaction ID.
 * ReadDbValues converts the two columns that IsValidObj accepts. It returns true only when neither
 * the lookup nor the conversion threw. Reset clears both properties, so after it a rejected column
 * leaves 0 or null.
 */
using System;
using System.Data.OleDb;


namespace JalroLin.Data.DAO
{
    public class NormalTransExDAO : DAO
    {
        public  const string    TABLE_NT_EX                 = "NormalTrans";

        private const string    FLS_NTX_ID                  = "TransactionID";
        private const string    FLD_NTX_SRC_ACCT_NAME       = "SourceAccountName";

        public long             TransactionID { get; set; }
        public string           SourceAccountName { get; set; }

        protected override void Reset()
        {
            TransactionID                                   = 0;
            SourceAccountName                               = null;
        }

        protected override bool ReadDbValues( OleDbDataReader dbReader )
        {
            bool fSuccess                                   = false;
            object obv                                      = null;

            try
            {
                // A non-numeric text value makes Convert.ToInt64 throw a FormatException.
                // SourceAccountName is then never read, and the method returns false.
                obv                                         = dbReader[ FLS_NTX_ID ];
                if( IsValidObj( obv ) )
                    TransactionID                               = Convert.ToInt64( obv );

                obv                                         = dbReader[ FLD_NTX_SRC_ACCT_NAME ];
                if( IsValidObj( obv ) )
                    SourceAccountName                           = Convert.ToString( obv );
                
                fSuccess                                = true;
            }
            catch( Exception e )
            {
                Upgrader.Instance.Log( LogMode.Error, "[NormalTransExDAO::ReadDbValues] " + e.Message );
            }

            return fSuccess;
        }
    }
}
