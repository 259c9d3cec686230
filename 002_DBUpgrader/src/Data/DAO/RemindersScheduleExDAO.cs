/*
 * Reads rows from the old RemindersSchedule table, which links a schedule ID to a reminder by
 * name. ReadDbValues copies the two columns of the current reader row, skipping values that
 * IsValidObj rejects, and returns false after logging if a read or conversion throws.
 */
using System;
using System.Data.OleDb;
using JalroLin.Utilities;

namespace JalroLin.Data.DAO
{
	public class RemindersScheduleExDAO: DAO
	{
		/// Table names.
		public const string TABLE_RS_EX		 = "RemindersSchedule";

		/// Column Names.
		private const string FLS_RSX_ID			 = "ScheduleID";
		private const string FLD_RSX_NAME		 = "ReminderName";

		public long ScheduleID
		{
			get;
			set;
		}

		public string ReminderName
		{
			get;
			set;
		}		

		/// 
		/// Reset.
		/// 
		protected override void Reset()
		{
			ScheduleID		= 0;
			ReminderName	= null;
		}

		/// 
		/// Read values from database.
		/// 
		protected override bool ReadDbValues( OleDbDataReader dbReader )
		{
			bool bOK = false;
			Object dbValue = null;
			
			try
			{
				dbValue = dbReader[ FLS_RSX_ID ];
				if( IsValidObj( dbValue ) )
				{
					ScheduleID = Convert.ToInt64( dbValue );
				}				

				dbValue = dbReader[ FLD_RSX_NAME ];
				if( IsValidObj( dbValue ) )
				{
					// The reminder is kept as a name here, so mapping it to a new ID is left to
					// the code that consumes this object.
					ReminderName = Convert.ToString( dbValue );
				}				

				bOK = true;
			}
			catch ( Exception exp )
			{
				Upgrader.Instance.Log( LogMode.Error, "[RemindersScheduleExDAO::ReadDbValues] " + exp.Message );
			}

			return bOK;
		}
	}
}
