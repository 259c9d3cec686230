/*
 * Copies reminder records from RemindersExDAO source objects into the target Reminders table. The
 * base constructor runs CopyFromEx, which takes every field across with a zero ID.
 * PrepareInsertSQL turns the fields into one INSERT, and after Insert runs it, SetID stores the
 * key read back from the database.
 */
using System;

namespace JalroLin.Data.DAO
{
    public class RemindersDAO : DAO
    {
        #region Constants
        private const string TABLE_RMD = "Reminders";
        private const string FLD_RMD_ID = "ReminderID";
        private const string FLD_RMD_NAME = "ReminderName";
        private const string FLD_RMD_DESC = "Description";
        private const string FLD_RMD_SCH = "Scheduled";
        private const string FLD_RMD_SNOOZE = "Snooze";
        private const string FLD_RMD_SNINTR = "SnoozeInterval";
        private const string FLD_RMD_SNSTRT = "SnoozeStart";
        #endregion

        #region Constructors
        /// <summary>
        /// Private, so a reminder can only be built from a source DAO through the constructor
        /// below.
        /// </summary>
        private RemindersDAO()
        {
        }

        public RemindersDAO(DAO daox)
            :
            base(daox)
        {
        }
        #endregion

        #region Properties
        public long ReminderID
        {
            get;
            set;
        }

        public string ReminderName
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public bool Scheduled
        {
            get;
            set;
        }

        public bool Snooze
        {
            get;
            set;
        }

        public long SnoozeInterval
        {
            get;
            set;
        }

        /// <summary>
        /// Null means no snooze start, and PrepareInsertSQL then leaves the column out of the
        /// INSERT.
        /// </summary>
        public Nullable<DateTime> SnoozeStart
        {
            get;
            set;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Clears the data fields but not ReminderID.
        /// </summary>
        protected override void Reset()
        {
            ReminderName = null;
            Description = null;
            Scheduled = false;
            Snooze = false;
            SnoozeInterval = 0;
            SnoozeStart = null;
        }

        protected override bool CopyFromEx(DAO dao)
        {
            bool bRes = false;

            RemindersExDAO remindExDAO;

            try
            {
                // Any other type makes this null, so the next property read throws and the catch
                // returns false.
                remindExDAO = dao as RemindersExDAO;

                ReminderID = 0;
                ReminderName = remindExDAO.ReminderName;
                Description = remindExDAO.Description;
                Scheduled = remindExDAO.Scheduled;
                Snooze = remindExDAO.Snooze;
                SnoozeInterval = remindExDAO.SnoozeInterval;
                SnoozeStart = remindExDAO.SnoozeStart;

                bRes = true;
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[RemindersDAO::CopyFromEx] " + e.Message);
            }

            return bRes;
        }

        protected override void PrepareInsertSQL(ref string strSQL)
        {
            try
            {
                // The SnoozeStart column name and its quoted value are both added only when
                // HasValue is true, which keeps the column and value lists the same length. With
                // Scheduled true, Snooze false, SnoozeInterval 10 and no start, the statement ends
                // "-1, 0, 10)". With a start it ends "10, '<yyyy-MM-dd HH:mm:ss>')".
                strSQL = "INSERT INTO Reminders( ReminderName, Description, Scheduled, Snooze, SnoozeInterval"
                    + ((SnoozeStart.HasValue == true) ? ", SnoozeStart" : "")
                    + " ) VALUES ( '"
                    + PrepareSQLString(this.ReminderName) + "', '"
                    + PrepareSQLString(this.Description) + "', "
                    + PrepareSQLNumber((Scheduled == true) ? DAO.DB_TRUE : 0) + ", "
                    + PrepareSQLNumber((Snooze == true) ? DAO.DB_TRUE : 0) + ", "
                    + SnoozeInterval + ((SnoozeStart.HasValue == true) ? ( ", '" + PrepareSQLDate(SnoozeStart) + "'") : "") + ")";
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[RemindersDAO::PrepareInsertSQL] " + e.Message);
            }
        }

        protected override void SetID(long lID)
        {
            ReminderID = lID;
        }
        #endregion
    }
}
