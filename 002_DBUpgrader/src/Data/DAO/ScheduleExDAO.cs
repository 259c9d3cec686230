/*
 * Reads one Schedule row: its ID, how many times it has run, the next run date, and a binary Data
 * payload with a separate DataLen column. ReadDbValues reads the columns in a different order from
 * the constant listing, with the date last. It logs and returns false on the first exception.
 * Reset clears everything except ScheduleID.
 */
using System;
using System.Data.OleDb;


namespace JalroLin.Data.DAO
{
    public class ScheduleExDAO : DAO
    {
        public  const string    TABLE_SCHED_EX        = "Schedule";

        private const string    FLD_SHX_ID            = "ScheduleID";
        private const string    FLD_SHX_EXCNT         = "AlreadyExecutedCount";
        private const string    FLD_SHX_EXDATE        = "NextExecutedDate";
        private const string    FLD_SHX_DATALEN       = "DataLen";
        private const string    FLD_SHX_DATA          = "Data";

        public long             ScheduleID { get; set; }
        public long             AlreadyExecutedCount { get; set; }
        public DateTime?        NextExecutedDate { get; set; }
        public long             DataLen { get; set; }
        public byte[]           Data { get; set; }

        protected override void Reset()
        {
            AlreadyExecutedCount            = 0;
            NextExecutedDate                = null;
            DataLen                         = 0;
            Data                            = null;
        }

        protected override bool ReadDbValues( OleDbDataReader dbReader )
        {
            bool fSuccess                   = false;
            object obv                      = null;

            try
            {
                obv                         = dbReader[ FLD_SHX_ID ];
                if( IsValidObj( obv ) )
                    ScheduleID                  = Convert.ToInt64( obv );

                obv                         = dbReader[ FLD_SHX_EXCNT ];
                if( IsValidObj( obv ) )
                    AlreadyExecutedCount        = Convert.ToInt64( obv );

                // DataLen is taken from its own column; nothing here compares it with Data.Length.
                obv                         = dbReader[ FLD_SHX_DATALEN ];
                if( IsValidObj( obv ) )
                    DataLen                     = Convert.ToInt64( obv );

                // This is a direct cast, not a Convert call. The column value must already be a
                // byte array, or an InvalidCastException ends the read with false after
                // ScheduleID, the count and DataLen are set.
                obv                         = dbReader[ FLD_SHX_DATA ];
                if( IsValidObj( obv ) )
                    Data                        = (byte[])obv;

                // Read last, so a failing date conversion leaves every other property already
                // filled while the method returns false.
                obv                         = dbReader[ FLD_SHX_EXDATE ];
                if( IsValidObj( obv ) )
                    NextExecutedDate            = Convert.ToDateTime( obv );

                fSuccess                    = true;
            }
            catch( Exception e )
            {
                Upgrader.Instance.Log( LogMode.Error, "[ScheduleExDAO::ReadDbValues] " + e.Message );
            }

            return fSuccess;
        }
    }
}
