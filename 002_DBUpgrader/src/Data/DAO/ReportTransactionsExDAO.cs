/*
 * Reads one ReportTransactions row: a report name plus four integer codes for deposit, reduction,
 * transfer and status types. ReadDbValues converts, in order, each column that IsValidObj accepts.
 * It logs and returns false on the first exception. Reset sets the name to null and every code to
 * 0, so after it a rejected column reads as 0.
 */
using System;
using System.Data.OleDb;


namespace JalroLin.Data.DAO
{
    public class ReportTransactionsExDAO : DAO
    {
        public  const string    TABLE_RTRANS_EX         = "ReportTransactions";

        private const string    FLD_RTRANSX_NAME        = "ReportName";
        private const string    FLD_RTRANSX_DEP         = "DepositType";
        private const string    FLD_RTRANSX_RED         = "ReductionType";
        private const string    FLD_RPTRANSX_TRANS      = "TransferType";
        private const string    FLD_RPTRANSX_STS        = "StatusType";

        public string   ReportName { get; set; }
        public int      DepositType { get; set; }
        public int      ReductionType { get; set; }
        public int      TransferType { get; set; }
        public int      StatusType { get; set; }

        protected override void Reset()
        {
            ReportName                  = null;
            DepositType                 = 0;
            ReductionType               = 0;
            TransferType                = 0;
            StatusType                  = 0;
        }

        protected override bool ReadDbValues( OleDbDataReader dbReader )
        {
            bool fSuccess               = false;
            object obv                  = null;

            try
            {
                obv                     = dbReader[ FLD_RTRANSX_NAME ];
                if( IsValidObj( obv ) )
                    ReportName              = Convert.ToString( obv );

                obv                     = dbReader[ FLD_RTRANSX_DEP ];
                // Convert.ToInt32 rounds a fractional value to the nearest integer with ties going
                // to even (1.5 gives 2, 2.5 gives 2). It throws an OverflowException for a value
                // past the int range, which ends the read with false.
                if( IsValidObj( obv ) )
                    DepositType             = Convert.ToInt32( obv );

                obv                     = dbReader[ FLD_RTRANSX_RED ];
                if( IsValidObj( obv ) )
                    ReductionType           = Convert.ToInt32( obv );

                obv                     = dbReader[ FLD_RPTRANSX_TRANS ];
                if( IsValidObj( obv ) )
                    TransferType            = Convert.ToInt32( obv );

                obv                     = dbReader[ FLD_RPTRANSX_STS ];
                if( IsValidObj( obv ) )
                    StatusType              = Convert.ToInt32( obv );

                fSuccess                = true;
            }
            catch( Exception e )
            {
                Upgrader.Instance.Log( LogMode.Error, "[ReportTransactionsExDAO::ReadDbValues] " + e.Message );
            }

            return fSuccess;
        }
   }
}
