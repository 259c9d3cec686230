/*
 * Builds a new-format Taxs row from an old-format TaxsExDAO by turning its income source, account
 * and envelope names into new IDs through the shared mapping tables. CopyFromEx does the
 * translation and copies the amount and type. PrepareInsertSQL renders the five values into an
 * INSERT, and SetID stores a given ID in TaxID. The three mapping tables must hold the names
 * before CopyFromEx runs, because a name with no entry yields ID 0 rather than an error.
 */
using System;


namespace JalroLin.Data.DAO
{
    public class TaxsDAO : DAO
    {
        //===== Data Field members
        //
        public long     TaxID { get; set; } 
        public long     IncomeSourceID { get; set; } 
        public long     AccountID { get; set; } 
        public long     EnvelopeID { get; set; } 
        public double   Amount { get; set; } 


        private const string TABLE_TAXS         = "Taxs";
        private const string FLD_TAX_ID         = "TaxID";
        private const string FLD_TAX_INC_ID     = "IncomeSourceID";
        private const string FLD_TAX_ACT_ID     = "AccountID";
        private const string FLD_TAX_ENV_ID     = "EnvelopeID";
        private const string FLD_TAX_AMT        = "Amount";

        public  int     Type { get; set; } 

        private const string FLD_TAX_TYPE       = "Type";

        // you can't create an empty DAO object!!
        private TaxsDAO()
        {
        }

        /// <summary>
        /// The parameterless constructor is private, so a TaxsDAO is always built from a source DAO
        /// that is passed on to the base constructor.
        /// </summary>
        public TaxsDAO( DAO daox ) : base( daox ) 
        {
        }

        /// <summary>
        /// Clears every value except TaxID, which CopyFromEx zeroes and SetID sets.
        /// </summary>
        protected override void Reset()
        {
            IncomeSourceID          = 0;
            AccountID               = 0;
            EnvelopeID              = 0;
            Amount                  = 0.0;
            Type                    = 0;
        }

        protected override bool CopyFromEx( DAO dao )
        {
            bool fSuccess           = false;

            TaxsExDAO daoX          = null;
 
            try
            {
                // If dao is not a TaxsExDAO, daoX is null, and its first use below throws a
                // NullReferenceException, which is logged and makes the method return false.
                daoX                = dao as TaxsExDAO;
                
                TaxID               = 0;
                // A null name skips the lookup, leaving the ID at its current value (0 after
                // Reset). A name with no mapping makes the Hashtable return null, which
                // Convert.ToInt64 turns into 0.
                if( daoX.IncomeSourceName != null )
                    IncomeSourceID      = Convert.ToInt64( Upgrader.Instance.Mappings.IncomeSourcesMaps[ daoX.IncomeSourceName ] );
                if( daoX.AccountName != null )
                    AccountID           = Convert.ToInt64( Upgrader.Instance.Mappings.AccountsMaps[ daoX.AccountName ] );
                if( daoX.EnvelopeName != null )
                    EnvelopeID          = Convert.ToInt64( Upgrader.Instance.Mappings.EnvelopesMaps[ daoX.EnvelopeName ] );
                // Amount and Type are copied as they are, with no mapping.
                Amount              = daoX.Amount;
                Type                = daoX.Type;
                fSuccess            = true;
            }
            catch( Exception e )
            {
                Upgrader.Instance.Log( LogMode.Error, "[TaxsDAO::CopyFromEx] " + e.Message );
            }
            
            return fSuccess;
        }

        protected override void PrepareInsertSQL( ref string strSQL )
        {
            try
            {
                // Amount passes through PrepareSQLNumber, while the IDs and Type are concatenated
                // directly. With IDs 3, 4 and 5, Type 1, and an Amount that PrepareSQLNumber
                // renders as 10.5, the statement is INSERT INTO Taxs ( IncomeSourceID, AccountID,
                // EnvelopeID, Amount, Type ) VALUES ( 3, 4, 5, 10.5, 1 ).
                strSQL = "INSERT INTO Taxs (" + 
                            " IncomeSourceID," +
                            " AccountID," +
                            " EnvelopeID," +
                            " Amount,"     +
                            " Type"        +
                            " ) VALUES ( " 
                            + IncomeSourceID            + ", " 
                            + AccountID                 + ", " 
                            + EnvelopeID                + ", " 
                            + PrepareSQLNumber(Amount)  + ", " 
                            + Type + 
                            " )";
            }
            catch( Exception e )
            {
                Upgrader.Instance.Log( LogMode.Error, "[TaxsDAO::PrepareInsertSQL] " + e.Message );
            }
        }

        protected override void SetID( long lID )
        {
            TaxID                                       = lID;
        }
    }
}
