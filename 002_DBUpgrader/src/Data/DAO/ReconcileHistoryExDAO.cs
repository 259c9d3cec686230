/*
 * Reads one ReconcileHistory row: the account by name, its closing balance and date, the reconcile
 * date and a one-byte status code. ReadDbValues converts each column that IsValidObj accepts. It
 * logs and returns false on the first exception. The two dates are nullable, so a rejected date
 * leaves null after Reset. ReconcileID is not reset and keeps its last value until a row assigns
 * it.
 */
using System;
using System.Data.OleDb;


namespace JalroLin.Data.DAO
{
    public class ReconcileHistoryExDAO : DAO
    {
        public  const string    TABLE_RH_EX         = "ReconcileHistory";

        private const string    FLD_RHX_RID         = "ReconcileID";
        private const string    FLD_RHX_ACTNAME     = "AccountName";
        private const string    FLD_RHX_CLBAL       = "ClosingBalance";
        private const string    FLD_RHX_CLDATE      = "ClosingDate";
        private const string    FLD_RHX_RDATE       = "ReconcileDate";
        private const string    FLD_RHX_STATUS      = "Status";

        public long             ReconcileID { get; set; }
        public string           AccountName { get; set; }
        public double           ClosingBalance { get; set; }
        /// <summary>
        /// Null here means the date was not read from the row, as distinct from any real DateTime
        /// value.
        /// </summary>
        public DateTime?        ClosingDate { get; set; }
        public DateTime?        ReconcileDate { get; set; }
        public byte             Status { get; set; }

        protected override void Reset()
        {
            ClosingDate                             = null;
            ReconcileDate                           = null;
            AccountName                             = null;
            ClosingBalance                          = 0;
            Status                                  = 0;

        }

        protected override bool ReadDbValues( OleDbDataReader dbReader )
        {
            bool fSuccess                           = false;
            object obv                              = null;

            try
            {
                obv                                 = dbReader[ FLD_RHX_RID ];
                if( IsValidObj( obv ) )
                    ReconcileID                     = Convert.ToInt64( obv );

                obv                                 = dbReader[ FLD_RHX_ACTNAME ];
                if( IsValidObj( obv ) )
                    AccountName                     = Convert.ToString( obv );

                obv                                 = dbReader[ FLD_RHX_CLBAL ];
                if( IsValidObj( obv ) )
                    ClosingBalance                  = Convert.ToDouble( obv );

                obv                                 = dbReader[ FLD_RHX_CLDATE ];
                // Convert.ToDateTime passes a DateTime through unchanged. A string is parsed with
                // the current culture, so the same text can give different day and month values on
                // different machines, and unparseable text throws a FormatException.
                if( IsValidObj( obv ) )
                    ClosingDate                     = Convert.ToDateTime( obv );

                obv                                 = dbReader[ FLD_RHX_RDATE ];
                if( IsValidObj( obv ) )
                    ReconcileDate                   = Convert.ToDateTime( obv );

                // Convert.ToByte accepts only 0 to 255. A status of 256 or -1 throws an
                // OverflowException, and the method returns false with the earlier properties
                // already set.
                obv                                 = dbReader[ FLD_RHX_STATUS ];
                if( IsValidObj( dbReader[ FLD_RHX_STATUS ] ) )
                    Status                          = Convert.ToByte( obv );
                
                fSuccess                            = true;
            }
            catch( Exception e )
            {
                Upgrader.Instance.Log( LogMode.Error, "[ReconcileHistoryExDAO::ReadDbValues] " + e.Message );
            }

            return fSuccess;
        }
    }
}
