/*
 * Reads one ReportAccounts row, which links a report name to an account name and has its own ID.
 * ReadDbValues converts each of the three columns that IsValidObj accepts. It logs and returns
 * false if a lookup or conversion throws. Reset clears the two names but not ReportAccountID,
 * which keeps its earlier value until a row assigns it.
 */
using System;
using System.Data.OleDb;


namespace JalroLin.Data.DAO
{
    public class ReportAccountsExDAO : DAO
    {
        public  const string    TABLE_REP_ACTS_EX       = "ReportAccounts";

        private const string    FLS_RPAX_ID             = "ReportAccountID";
        private const string    FLD_RPAX_NAME           = "ReportName";
        private const string    FLD_RPAX_ACCT_NAME      = "AccountName";

        public long     ReportAccountID { get; set; }
        public string   ReportName { get; set; }
        public string   AccountName { get; set; }

        protected override void Reset()
        {
            ReportName                                  = null;
            AccountName                                 = null;
        }

        protected override bool ReadDbValues( OleDbDataReader dbReader )
        {
            bool fSuccess                               = false;
            object obv                                  = null;

            try
            {
                // The ID is read first, so a failing ID conversion leaves both names as they were
                // before the call.
                obv                                 = dbReader[ FLS_RPAX_ID ];
                if( IsValidObj( obv ) )
                    ReportAccountID                     = Convert.ToInt64( obv );

                obv                                 = dbReader[ FLD_RPAX_NAME ];
                if( IsValidObj( obv ) )
                    ReportName                          = Convert.ToString( obv );

                obv                                 = dbReader[ FLD_RPAX_ACCT_NAME ];
                if( IsValidObj( obv ) )
                    AccountName                         = Convert.ToString( obv );
                
                fSuccess                                = true;
            }
            catch( Exception e )
            {
                Upgrader.Instance.Log( LogMode.Error, "[ReportAccountsExDAO:ReadDbValues] " + e.Message );
            }

            return fSuccess;
        }
   }
}
