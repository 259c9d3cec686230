/*
 * Reads one row of the Reminders table through an OleDbDataReader into typed members, converting
 * text, flags, a snooze interval and an optional snooze start time. Reset clears them and
 * ReadDbValues fills them in column order, skipping any value IsValidObj rejects. The first
 * conversion that throws ends the read; the error is logged through Upgrader.Instance and
 * ReadDbValues returns false.
 */
using System;
using System.Data.OleDb;

namespace JalroLin.Data.DAO
{
    public class RemindersExDAO : DAO
    {
        #region Constructor
        public RemindersExDAO()
        {
        }
        #endregion

        #region TableName
        public const string TABLE_RMD_EX = "Reminders";
        #endregion

        #region Fields
        private const string FLD_RMDX_NAME     = "ReminderName";
        private const string FLD_RMDX_DESC     = "Description";
        private const string FLD_RMDX_SCH      = "Scheduled";
        private const string FLD_RMDX_SNOOZE   = "Snooze";
        private const string FLD_RMDX_SNINTR   = "SnoozeInterval";
        private const string FLD_RMDX_SNSTRT   = "SnoozeStart";
        #endregion

        #region Members
        public string ReminderName { get; set; }
        public string Description { get; set; }
        public bool Scheduled { get; set; }
        public bool Snooze { get; set; }
        public long SnoozeInterval { get; set; }
        /// <summary>
        /// Nullable so that a reminder without a snooze start stays null instead of taking a
        /// default DateTime.
        /// </summary>
        public Nullable<DateTime> SnoozeStart { get; set; }
        #endregion

        #region Methods
        protected override void Reset()
        {
            ReminderName = null;
            Description = null;
            Scheduled = false;
            Snooze = false;
            SnoozeInterval = 0;
            SnoozeStart = null;
        }

        protected override bool ReadDbValues(OleDbDataReader dbReader)
        {
            bool bResult = false;
            object obj = null;

            try
            {
                // read possible null fields
                obj = dbReader[FLD_RMDX_NAME];
                if (IsValidObj(obj))
                    ReminderName = Convert.ToString(obj);

                obj = dbReader[FLD_RMDX_DESC];
                if (IsValidObj(obj))
                    Description = Convert.ToString(obj);

                obj = dbReader[FLD_RMDX_SCH];
                // Convert.ToBoolean turns any nonzero number into true, and throws on a string
                // other than true or false in any letter case.
                if (IsValidObj(obj))
                    Scheduled = Convert.ToBoolean(obj);

                obj = dbReader[FLD_RMDX_SNOOZE];
                if (IsValidObj(obj))
                    Snooze = Convert.ToBoolean(obj);

                obj = dbReader[FLD_RMDX_SNINTR];
                // The interval is taken as a raw count; no unit is applied here.
                if (IsValidObj(obj))
                    SnoozeInterval = Convert.ToInt64(obj);

                obj = dbReader[FLD_RMDX_SNSTRT];
                // A value is assigned only when the column passes IsValidObj, so an absent start
                // time leaves SnoozeStart as it was.
                if (IsValidObj(obj))
                    SnoozeStart = Convert.ToDateTime(obj);

                bResult = true;
            }
            catch (Exception e)
            {
                // Values read before a failure stay assigned even though false is returned.
                Upgrader.Instance.Log(LogMode.Error, "[RemindersExDAO::ReadDbValues]" + e.Message);
            }
            return bResult;
        }
        #endregion
    }
}
