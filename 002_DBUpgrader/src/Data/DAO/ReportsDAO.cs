/*
 * Holds one report's settings and turns them into SQL for the Reports table. CopyFromEx takes
 * every value from a ReportsExDAO, and PrepareInsertSQL and PrepareUpdateSQL write those values
 * out as literal SQL text. PrepareSelectSQL and ReadDbValues look a report up by name and load
 * back its ID. The instance's properties are the only state these methods share, so whatever
 * CopyFromEx or a caller sets is what the statements contain. Reset clears every setting except
 * ReportID, which only SetID, CopyFromEx and ReadDbValues change.
 */
namespace JalroLin.Data.DAO {
	using System;
	using System.Data.OleDb;
	
	/// <summary>
	/// This class represent the Reports DAO from DBUpgrader
	/// </summary>
	public class ReportsDAO : DAO {
		/// <summary>
		/// table name
		/// </summary>
		public const string TABLE_RPT = "Reports";
		
		/// <summary>
		/// fields names
		/// </summary>
		private const string FLD_RPT_ID = "ReportID";
		/// <summary>
		/// Only FLD_RPT_ID and FLD_RPT_NAME are used by the methods below; the insert and update
		/// statements spell the other column names out literally, so renaming a column means
		/// editing those strings too.
		/// </summary>
		private const string FLD_RPT_NAME = "ReportName";
		private const string FLD_RPT_TITLE = "ReportTitle";
		private const string FLD_RPT_DESC = "Description";
		private const string FLD_RPT_ISSYS = "IsSystem";
		private const string FLD_RPT_RPTYP = "ReportType";
		private const string FLD_RPT_TAB = "TabPageMask";
		private const string FLD_RPT_FONT = "TitleFontSize";
		private const string FLD_RPT_HEADING = "HeadingFontSize";
		private const string FLD_RPT_COL = "ColumnFontSize";
		private const string FLD_RPT_PRE = "PresetDateType";
		private const string FLD_RPT_BEGIN = "BeginDate";
		private const string FLD_RPT_END = "EndDate";
		private const string FLD_RPT_MODE = "ReportMode";
		private const string FLD_RPT_TOP_MRGN = "TopMargin";
		private const string FLD_RPT_BTM_MRGN = "BottomMargin";
		private const string FLD_RPT_RGHT_MRGN = "RightMargin";
		private const string FLD_RPT_LFT_MRGN = "LeftMargin";
		private const string FLD_RPT_PG_ORIEN = "PageOrientation";
		
		#region Constructors
		
		public ReportsDAO() : base() {
		}

		public ReportsDAO(DAO daox) : base(daox) {
		}
		
		#endregion


		#region Overriden Methods
		
		#region Reports Properties
		
		/// <summary>
		/// Stays zero until SetID or ReadDbValues supplies the database key; CopyFromEx sets it
		/// back to zero, so a copied report carries no ID.
		/// </summary>
		public long ReportID { get; set; }
		public string ReportName { get; set; }
		public string ReportTitle { get; set; }
		public string Description { get; set; }
		public bool IsSystem { get; set; }
		public int ReportType { get; set; }
		public int TabPageMask { get; set; }
		public int TitleFontSize { get; set; }
		public int HeadingFontSize { get; set; }
		public int ColumnFontSize { get; set; }
		public int PresetDateType { get; set; }
		/// <summary>
		/// Nullable: a null date leaves its column out of both the INSERT column list and the
		/// UPDATE SET list.
		/// </summary>
		public DateTime? BeginDate { get; set; }
		public DateTime? EndDate { get; set; }
		public long ReportMode { get; set; }
		public double TopMargin { get; set; } 
		public double BottomMargin { get; set; }
		public double RightMargin { get; set; }
		public double LeftMargin { get; set; }
		public long PageOrientation { get; set; }
		
		#endregion
		
		/// <summary>
		/// this function will reset all the properties for later use
		/// </summary>
		protected override void Reset() {
			// ReportID is not cleared here, so an instance reused after Reset keeps the last key
			// it was given.
			ReportName = null;
			ReportTitle = null;
			Description = null;
			IsSystem = false;
			ReportType = 0;
			TabPageMask = 0;
			TitleFontSize = 0;
			HeadingFontSize = 0;
			ColumnFontSize = 0;
			PresetDateType = 0;
			
			BeginDate = null;
			EndDate = null;
			ReportMode = 0;
			TopMargin = 0.0;
			BottomMargin = 0.0;
			RightMargin = 0.0;
			LeftMargin = 0.0;
			PageOrientation = 0;
		}
		
		/// <summary>
		/// Copy the properties from DELETE Class into this
		/// </summary>
		/// <param name="dao">A DELETE Class object</param>
		/// <returns>true - if copy succeed, false - if it fails</returns>
		protected override bool CopyFromEx(DAO dao) {
			bool ret = false;
			
			ReportsExDAO repobj = null;

			try {
				// If dao is not a ReportsExDAO, repobj is null and the first property read throws;
				// the catch logs it and the method returns false, with ReportID already set to
				// zero.
				repobj = dao as ReportsExDAO;
				
				ReportID= 0;
				ReportName = repobj.ReportName;
				ReportTitle = repobj.ReportTitle;
				Description = repobj.Description;
				IsSystem = repobj.IsSystem;
				ReportType = repobj.ReportType;
				TabPageMask = repobj.TabPageMask;
				TitleFontSize = repobj.TitleFontSize;
				HeadingFontSize = repobj.HeadingFontSize;
				ColumnFontSize = repobj.ColumnFontSize;
				PresetDateType = repobj.PresetDateType;
				BeginDate = repobj.BeginDate;
				EndDate = repobj.EndDate;
				ReportMode = repobj.ReportMode;
				TopMargin = repobj.TopMargin;
				BottomMargin = repobj.BottomMargin;
				RightMargin = repobj.RightMargin;
				LeftMargin = repobj.LeftMargin;
				PageOrientation = repobj.PageOrientation;
				
				ret = true;
			} catch(Exception ex) {
				Upgrader.Instance.Log(LogMode.Error, "[ReportsDAO::CopyFromEx] " + ex.Message);
			}
			
			return ret;
		}
		
		/// <summary>
		/// Fill the object properties with data read from DB
		/// </summary>
		/// <param name="dbReader">data from db</param>
		/// <returns>true - if succeed, false if failure</returns>
		protected override bool ReadDbValues(OleDbDataReader dbReader) {
			bool ret = false;
			object obj = null;
			
			try {
				// Only the key and the name are loaded; every other property keeps whatever value
				// it had before the read, as does any field whose value IsValidObj rejects.
				obj = dbReader[FLD_RPT_ID];
				if (IsValidObj(obj)) {
					ReportID = Convert.ToInt64(obj);
				}
				
				obj = dbReader[FLD_RPT_NAME];
				if (IsValidObj(obj)) {
					ReportName = Convert.ToString(obj);
				}
				
				ret = true;
			} catch (Exception ex) {
				Upgrader.Instance.Log(LogMode.Error, "[ReportsDAO::ReadDbValues] " + ex.Message);
			}

			return ret;
		}
		
		/// <summary>
		/// Prepare the select SQL Statement
		/// </summary>
		/// <param name="strSQL">the SQL Statement</param>
		protected override void PrepareSelectSQL(ref string strSQL) {
			// Looks the report up by ReportName, not by ReportID, so a name shared by several rows
			// selects all of them.
			strSQL = "SELECT * FROM " + TABLE_RPT + " WHERE " + FLD_RPT_NAME + " = " +
				"'" + PrepareSQLString(ReportName) + "'";
		}

		protected override void PrepareInsertSQL(ref string strSQL) {
			try {
				// Each optional date adds its column name and its value together, so both lists
				// stay the same length. For example, with BeginDate null and EndDate set, the
				// columns read PresetDateType, EndDate, ReportMode and the values read the
				// PresetDateType number, the quoted EndDate, then ReportMode. IsSystem becomes
				// DAO.DB_TRUE or 0. If building the string throws, strSQL keeps its incoming value
				// and the error is only logged.
				strSQL = "INSERT INTO Reports( " +
					"ReportName, ReportTitle, Description, IsSystem, ReportType, TabPageMask, TitleFontSize, " +
					"HeadingFontSize, ColumnFontSize, PresetDateType, " + (BeginDate != null ? "BeginDate, " : "")
					+ (EndDate != null ? "EndDate, " : "") + "ReportMode, TopMargin, BottomMargin, " +
					"RightMargin, LeftMargin, PageOrientation ) " +
					"VALUES ( " +
					"'" + PrepareSQLString(ReportName) + "', " +
					"'" + PrepareSQLString(ReportTitle) + "', " +
					"'" + PrepareSQLString(Description) + "', " +
					PrepareSQLNumber(IsSystem ? DAO.DB_TRUE : 0) + ", " +
					ReportType + ", " + TabPageMask + ", " + TitleFontSize + ", " + HeadingFontSize + ", " +
					ColumnFontSize + ", " + PresetDateType + ", " +
					(BeginDate != null ? ("'" + PrepareSQLDate(BeginDate) + "', ") : "") +
					(EndDate != null ? ("'" + PrepareSQLDate(EndDate) + "', ") : "") +
					ReportMode + ", " + PrepareSQLNumber(TopMargin) + ", " + PrepareSQLNumber(BottomMargin) + ", " + PrepareSQLNumber(RightMargin) + ", " +
					PrepareSQLNumber(LeftMargin) + ", " + PageOrientation + " )";
			} catch (Exception ex) {
				Upgrader.Instance.Log(LogMode.Error, "[ReportsDAO::PrepareInsertSQL] " + ex.Message);
			}
		}
		
		protected override bool PrepareUpdateSQL(ref string strSQL) {
			try {
				// Matches the row by ReportName and never changes the name itself; null dates are
				// left out of the SET list, so their stored values stay as they are rather than
				// being cleared.
				strSQL = "UPDATE Reports SET Description = '" + PrepareSQLString(Description) + "', " +
					"ReportTitle = '" + PrepareSQLString(ReportTitle) + "', " +
					"IsSystem = " + PrepareSQLNumber(IsSystem ? DAO.DB_TRUE : 0) + ", " +
					"ReportType = " + ReportType + ", TabPageMask = " + TabPageMask + ", " +
					"TitleFontSize = " + TitleFontSize + ", HeadingFontSize = " + HeadingFontSize + ", " +
					"ColumnFontSize = " + ColumnFontSize + ", PresetDateType = " + PresetDateType + ", " +
					(BeginDate != null ? ("BeginDate = '" + PrepareSQLDate(BeginDate) + "', ") : "") +
					(EndDate != null ? ("EndDate = '" + PrepareSQLDate(EndDate) + "', ") : "") +
					"ReportMode = " + ReportMode + ", TopMargin = " + PrepareSQLNumber(TopMargin) + ", " +
					"BottomMargin = " + PrepareSQLNumber(BottomMargin) + ", RightMargin = " + PrepareSQLNumber(RightMargin) + ", " +
					"LeftMargin = " + PrepareSQLNumber(LeftMargin) + ", PageOrientation = " + PageOrientation + " " +
					"WHERE ReportName = " +
					"'" + PrepareSQLString(ReportName) + "'";
			} catch (Exception ex) {
				Upgrader.Instance.Log(LogMode.Error, "[ReportsDAO::PrepareUpdateSQL] " + ex.Message);
			}

			// Returns true whether or not building the statement succeeded.
			return true;
		}

		/// <summary>
		/// Set the ID of the object
		/// </summary>
		/// <param name="lID">the id of the object</param>
		protected override void SetID(long lID) {
			ReportID = lID;
		}
		
		#endregion

	}
}
