/*
 * Reads one old-format Taxs row, in which the income source, account and envelope are stored by
 * name. TaxsDAO.CopyFromEx reads these properties when it maps the names to new IDs. ReadDbValues
 * converts, in table order, each column that IsValidObj accepts, and logs and returns false on the
 * first exception. Reset sets the names to null and the amount and type to zero. A rejected name
 * therefore reaches CopyFromEx as null, and its lookup is skipped there.
 */
using System;
using System.Data.OleDb;


namespace JalroLin.Data.DAO
{
    public class TaxsExDAO : DAO
    {
        public  const string    TABLE_TAXS_EX       = "Taxs";

        private const string    FLD_TAXEX_ID        = "TaxID";
        private const string    FLD_TAXEX_INC_NAME  = "IncomeSourceName";
        private const string    FLD_TAXEX_ACT_NAME  = "AccountName";
        private const string    FLD_TAXEX_ENV_NAME  = "EnvelopeName";
        private const string    FLD_TAXEX_AMT       = "Amount";
        private const string    FLD_TAXEX_TYPE      = "Type";

        public long             TaxID { get; set; }
        public string           IncomeSourceName { get; set; }
        public string           AccountName { get; set; }
        public string           EnvelopeName { get; set; }
        public double           Amount { get; set; }
        public int              Type { get; set; }

        /// <summary>
        /// TaxID is not cleared here and keeps its earlier value until a row assigns it.
        /// </summary>
        protected override void Reset()
        {
            IncomeSourceName        = null;
            AccountName             = null;
            EnvelopeName            = null;
            Amount                  = 0;
            Type                    = 0;
        }

        protected override bool ReadDbValues( OleDbDataReader dbReader )
        {
            bool fSuccess           = false;
            object obv              = null;

            try
            {
                obv                 = dbReader[ FLD_TAXEX_ID ];
                if( IsValidObj( obv ) )
                    TaxID                       = Convert.ToInt64( obv );

                obv                 = dbReader[ FLD_TAXEX_INC_NAME ];
                if( IsValidObj( obv ) )
                    IncomeSourceName            = Convert.ToString( obv );

                obv                 = dbReader[ FLD_TAXEX_ACT_NAME ];
                if( IsValidObj( obv ) )
                    AccountName                 = Convert.ToString( obv );

                obv                 = dbReader[ FLD_TAXEX_ENV_NAME ];
                if( IsValidObj( obv ) )
                    EnvelopeName                = Convert.ToString( obv );
                
                obv                 = dbReader[ FLD_TAXEX_AMT ];
                if( IsValidObj( obv ) )
                    Amount                      = Convert.ToDouble( obv );

                // Type is converted to an int; a value past the int range throws an
                // OverflowException and ends the read with false.
                obv                 = dbReader[ FLD_TAXEX_TYPE ];
                if( IsValidObj( obv ) )
                    Type                        = Convert.ToInt32( obv );

                fSuccess            = true;
            }
            catch( Exception e )
            {
                Upgrader.Instance.Log( LogMode.Error, "[TaxsExDAO::ReadDbValues] " + e.Message );
            }

            return fSuccess;
        }
    }
}
