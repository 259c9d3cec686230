namespace JalroLin.Data.DAO {
	using System;
	using System.Data.OleDb;
	
	/// <summary>
	/// This class represent the Schedule_old DAO from DBUpgrader
	/// </summary>
	public class ScheduleDAO : DAO {
		/// <summary>
		/// table name
		/// </summary>
		private const string TABLE_SCHED = "Schedule";
		
		/// <summary>
		/// fields names
		/// </summary>
		private const string FLD_SH_ID = "ScheduleID";
		private const string FLD_SH_EXCNT = "AlreadyExecutedCount";			
		private const string FLD_SH_EXDATE = "NextExecutedDate";
		private const string FLD_SH_DATALEN = "DataLen";		
		private const string FLD_SH_DATA = "Data";
		
		/// <summary>
		/// parameter name of Data
		/// </summary>
		private const string PARAM_DATA = "@_DATA";

		/// <summary>
		/// constructor
		/// </summary>
		private ScheduleDAO() : base() {
		}

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="daox">DAO object</param>
		public ScheduleDAO(DAO daox) : base(daox) {
		}
		
		#region Overriden Methods
		
		#region Schedule Properties
		
		public long ScheduleID { get; set; }
		public long AlreadyExecutedCount { get; set; }
		public DateTime? NextExecutedDate { get; set; }
		public long DataLen { get; set; }
		public byte[] Data { get; set; }
		#endregion
		
		#region Overriden Methods
		
		/// <summary>
		/// this function will reset all the properties for later use
		/// </summary>
		protected override void Reset() {
			// ScheduleID is not cleared here. Only SetID and CopyFromEx assign it.
			AlreadyExecutedCount = 0;
			NextExecutedDate = null;
			DataLen = 0;
			Data = null;
		}
		
		/// <summary>
		/// Copy the properties from DELETE Class into this
		/// </summary>
		/// <param name="dao">A DELETE Class object</param>
		/// <returns>true - if copy succeed, false - if it fails</returns>
		protected override bool CopyFromEx(DAO dao) {
			bool ret = false;
			
			ScheduleExDAO sobj = null;

			try {
				// If dao is not a ScheduleExDAO, sobj is null and the next read throws. The catch
				// logs it and false is returned.
				sobj = dao as ScheduleExDAO;
				
				ScheduleID = 0;
				AlreadyExecutedCount = sobj.AlreadyExecutedCount;
				NextExecutedDate = sobj.NextExecutedDate;
				// DataLen is copied as stored in the source row, not recomputed from Data.Length.
				DataLen = sobj.DataLen;
				Data = sobj.Data;
				
				ret = true;
			} catch (Exception ex) {
				Upgrader.Instance.Log(LogMode.Error, "[ScheduleDAO::CopyFromEx] " + ex.Message);
			}
			
			return ret;
		}

		/// <summary>
		/// Prepare the parameters that are part of the SQL Statement
		/// </summary>
		/// <param name="dbCommand">the command</param>
		protected override void PrepareParameters(ref OleDbCommand dbCommand) {
			OleDbParameter dbParam = null;

			try {
				// OleDb binds by position. This single binary parameter fills the one @_DATA
				// placeholder in the insert.
				dbParam = dbCommand.CreateParameter();
				dbParam.ParameterName = PARAM_DATA;
				dbParam.Value = Data;
				dbParam.DbType = System.Data.DbType.Binary;
				
				dbCommand.Parameters.Add(dbParam);
			} catch {
			}
		}
		
		protected override void PrepareInsertSQL(ref string strSQL) {
			try {
				// A null NextExecutedDate is dropped from both lists, so the two null checks must
				// match. Example: count 3, no date, DataLen 40 gives columns
				// (AlreadyExecutedCount, DataLen, Data) and values (3, 40, @_DATA).
				strSQL = "INSERT INTO Schedule( AlreadyExecutedCount, " +
					(NextExecutedDate == null ? "" : "NextExecutedDate, ") +
					"DataLen, Data ) " +
					"VALUES ( " +
					AlreadyExecutedCount + ", " +
					(NextExecutedDate == null ? "" : ("'" + PrepareSQLDate(NextExecutedDate) + "', ")) +
					DataLen + ", @_DATA )";
			} catch (Exception ex) {
				Upgrader.Instance.Log(LogMode.Error, "[ScheduleDAO::PrepareInsertSQL] " + ex.Message);
			}
		}
		
		/// <summary>
		/// Set the ID of the object
		/// </summary>
		/// <param name="lID">the id of the object</param>
		protected override void SetID(long lID) {
			ScheduleID = lID;
		}
		
		#endregion

		#endregion
	}
}
