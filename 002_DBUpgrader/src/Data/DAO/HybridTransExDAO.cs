/*
 * Reads one HybridTrans row, in which the source account and source envelope are stored by name
 * next to the transaction ID. ReadDbValues copies the three columns that IsValidObj accepts. It
 * returns true only if no lookup or conversion threw. Reset clears all three properties, including
 * the ID, so a rejected column leaves 0 or null.
 */
using System;
using System.Data.OleDb;


namespace JalroLin.Data.DAO
{
    public class HybridTransExDAO : DAO
    {
        public const string     TABLE_HT_EX        = "HybridTrans";

        private const string    FLD_HTX_TRANSID     = "TransactionID";
        private const string    FLD_HSTX_ACTNAME    = "SourceAccountName";
        private const string    FLD_HSTX_ENVNAME    = "SourceEnvelopeName";

        public long         TransactionID { get; set; }
        public string       SourceAccountName { get; set; }
        public string       SourceEnvelopeName { get; set; }

        protected override void Reset()
        {
            TransactionID                   = 0;
            SourceAccountName               = null;
            SourceEnvelopeName              = null;
        }

        protected override bool ReadDbValues( OleDbDataReader dbReader )
        {
            bool fSuccess                   = false;
            object obv                      = null;

            try
            {
                // TransactionID is read first; if its conversion throws, neither name is read and
                // the method returns false.
                obv                         = dbReader[ FLD_HTX_TRANSID ];
                if( IsValidObj( obv ) )
                    TransactionID                   = Convert.ToInt64( obv );

                obv                         = dbReader[ FLD_HSTX_ACTNAME ];
                if( IsValidObj( obv ) )
                    SourceAccountName               = Convert.ToString( obv );

                obv                         = dbReader[ FLD_HSTX_ENVNAME ];
                if( IsValidObj( obv ) )
                    SourceEnvelopeName              = Convert.ToString( obv );

                fSuccess                    = true;
            }
            catch( Exception e )
            {
                Upgrader.Instance.Log( LogMode.Error, "[ReportEnvelopesExDAO::ReadDbValues] " + e.Message );
            }

            return fSuccess;
        }
    }
}
