/*
 * Reads one IncomeSourcesSchedule row, pairing a schedule ID with an income source name.
 * ReadDbValues reads the name before the ID. So if the ID conversion throws, the name is already
 * set while the method logs and returns false. Reset clears both properties.
 */
using System;
using System.Data.OleDb;


namespace JalroLin.Data.DAO
{
    public class IncomeSourcesScheduleExDAO : DAO
    {
        public  const string    TABLE_ISS_EX        = "IncomeSourcesSchedule";

        private const string    FLD_ISSX_ID         = "ScheduleID";
        private const string    FLD_ISSX_NAME       = "IncomeSourceName";

        public long     ScheduleID { get; set; }
        public string   IncomeSourceName { get; set; }

        protected override void Reset()
        {
            ScheduleID                  = 0;
            IncomeSourceName            = null;
        }

        protected override bool ReadDbValues( OleDbDataReader dbReader )
        {
            bool fSuccess               = false;
            object obv                  = null;

            try
            {
                obv                     = dbReader[ FLD_ISSX_NAME ];
                if( IsValidObj( obv ) )
                    IncomeSourceName            = Convert.ToString( obv );

                // Convert.ToInt64 rounds a fractional value to the nearest integer with ties going
                // to even, so 2.5 becomes 2 and 3.5 becomes 4. Non-numeric text throws a
                // FormatException.
                obv                     = dbReader[ FLD_ISSX_ID ];
                if( IsValidObj( obv ) )
                    ScheduleID                  = Convert.ToInt64( obv );

                fSuccess                    = true;
            }
            catch( Exception e )
            {
                Upgrader.Instance.Log( LogMode.Error, "[IncomeSourcesScheduleExDAO::ReadDbValues] " + e.Message );
            }

            return fSuccess;
        }
    }
}
