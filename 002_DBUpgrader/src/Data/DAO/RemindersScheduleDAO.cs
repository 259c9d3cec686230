/*
 * Builds a new-format RemindersSchedule link row from an old-format one by translating both ends
 * into new IDs through the shared mapping tables. CopyFromEx looks up the schedule by its old ID
 * in ScheduleMaps and the reminder by name in RemindersMaps. PrepareInsertSQL then renders the two
 * IDs into an INSERT. The ScheduleMaps and RemindersMaps entries have to be filled before
 * CopyFromEx runs.
 */
using System;
using JalroLin.Utilities;


namespace JalroLin.Data.DAO
{
    public class RemindersScheduleDAO : DAO
    {
        //===== Data Field members
        //
        public long     ScheduleID { get; set; }
        public long     ReminderID { get; set; } 

        private const string    TABLE_RS    = "RemindersSchedule";

        private const string    FLS_RS_SCID = "ScheduleID";
        private const string    FLD_RS_RMDID   = "ReminderID";

        // you can't create an empty DAO object!!
        private RemindersScheduleDAO()
        {
        }

        /// <summary>
        /// The parameterless constructor is private, so every instance is built from a source DAO
        /// that is passed on to the base constructor.
        /// </summary>
        public RemindersScheduleDAO( DAO daox ) : base( daox ) 
        {
        }
        
        protected override void Reset()
        {
            ScheduleID                  = 0;
            ReminderID                  = 0;
        }

        protected override bool CopyFromEx( DAO dao )
        {
            bool fSuccess               = false;

            RemindersScheduleExDAO daoX = null;
 
            try
            {
                daoX                    = dao as RemindersScheduleExDAO;
                
                // Hashtable keys are compared with Equals, so the key must be stored as a boxed
                // long like daoX.ScheduleID; a boxed int with the same number does not match. A
                // missing key returns null, and Convert.ToInt64(null) gives 0 without throwing.
                ScheduleID              = Convert.ToInt64( Upgrader.Instance.Mappings.ScheduleMaps[ daoX.ScheduleID ] );
                // With no reminder name, ReminderID keeps its current value, which is 0 after
                // Reset.
                if( daoX.ReminderName != null )
                    ReminderID              = Convert.ToInt64( Upgrader.Instance.Mappings.RemindersMaps[ daoX.ReminderName ] );

                fSuccess                = true;
            }
            catch( Exception e )
            {
                Upgrader.Instance.Log( LogMode.Error, "[RemindersScheduleDAO::CopyFromEx] " + e.Message );
            }
            
            return fSuccess;
        }

        protected override void PrepareInsertSQL( ref string strSQL )
        {
            // get full insert sql
            try
            {
                // Both values are numbers, so nothing is quoted: ScheduleID 12 and ReminderID 5
                // give INSERT INTO RemindersSchedule( ScheduleID, ReminderID ) VALUES ( 12, 5 ).
                strSQL = "INSERT INTO RemindersSchedule( " + 
                            "ScheduleID, ReminderID"        +
                            " ) VALUES ( " 
                            + ScheduleID        + ", "
                            + ReminderID        + 
                            " )";
            }
            catch( Exception e )
            {
                Upgrader.Instance.Log( LogMode.Error, "[RemindersScheduleDAO::PrepareInsertSQL] " + e.Message );
            }
        }
    }
}
