/*
 * Reads report rows from a table named Reports into instances of this class; ReportsDAO.CopyFromEx
 * takes its values from such instances. GetReports asks the inherited GetAllRows for the rows of
 * that table. ReadDbValues fills an instance column by column, checking each value with IsValidObj
 * and converting it with Convert. Reset restores every property to null, false or zero.
 */
namespace JalroLin.Data.DAO {
	using System;
	using System.Data.OleDb;
	using System.Collections.Generic;
	
	/// <summary>
	/// This class represent the Reports_old DAO from DBUpgrader
	/// </summary>
	public class ReportsExDAO : DAO {
		/// <summary>
		/// table name
		/// </summary>
		public const string TABLE_RPT_EX = "Reports";
		
		/// <summary>
		/// fields names
		/// </summary>
		private const string FLD_RPTX_NAME = "ReportName";
		private const string FLD_RPTX_TITLE = "ReportTitle";
		private const string FLD_RPTX_DESC = "Description";
		/// <summary>
		/// Public, unlike the other column names, so code outside this class can refer to the
		/// IsSystem column.
		/// </summary>
		public const string FLD_RPTX_ISSYS = "IsSystem";
		private const string FLD_RPTX_RPTYP = "ReportType";
		private const string FLD_RPTX_TAB = "TabPageMask";
		private const string FLD_RPTX_FONT = "TitleFontSize";
		private const string FLD_RPTX_HEADING = "HeadingFontSize";
		private const string FLD_RPTX_COL = "ColumnFontSize";
		private const string FLD_RPTX_PRE = "PresetDateType";
		private const string FLD_RPTX_BEGIN = "BeginDate";
		private const string FLD_RPTX_END = "EndDate";
		private const string FLD_RPTX_MODE = "ReportMode";
		private const string FLD_RPTX_TOP_MRGN = "TopMargin";
		private const string FLD_RPTX_BTM_MRGN = "BottomMargin";
		private const string FLD_RPTX_RGHT_MRGN = "RightMargin";
		private const string FLD_RPTX_LFT_MRGN = "LeftMargin";
		private const string FLD_RPTX_PG_ORIEN = "PageOrientation";
		
		#region Properties
		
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
		/// Null when the column was null or rejected by IsValidObj; ReportsDAO then omits that date
		/// column from the statements it builds.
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
		
		#region ClassMethods
		
		/// <summary>
		/// Get all the existing reports
		/// </summary>
		/// <returns>list of reports</returns>
		public List<ReportsExDAO> GetReports() {
			List<ReportsExDAO> ret = null;
			
			// The result is whatever GetAllRows returns for the table name; this method adds no
			// filtering.
			ret = GetAllRows<ReportsExDAO>(TABLE_RPT_EX);

			return ret;
		}
		
		#endregion ClassMethods
		
		#region Overriden Methods
		
		/// <summary>
		/// this function will reset all the properties for later use
		/// </summary>
		protected override void Reset() {
			// This class has no ID property, so Reset covers all of its state.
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
		/// Fill the object properties with data read from DB
		/// </summary>
		/// <param name="dbReader">data from db</param>
		/// <returns>true - if succeed, false if failure</returns>
		protected override bool ReadDbValues(OleDbDataReader dbReader) {
			bool ret = false;
			object obj = null;
			
			try {
				// Each column is read by name, so the column order in the table does not matter. A
				// value rejected by IsValidObj leaves its property at whatever it held before,
				// such as the Reset defaults.
				obj = dbReader[FLD_RPTX_NAME];
				if (IsValidObj(obj)) {
					ReportName = Convert.ToString(obj);
				}
				
				obj = dbReader[FLD_RPTX_TITLE];
				if (IsValidObj(obj)) {
					ReportTitle = Convert.ToString(obj);
				}
				
				obj = dbReader[FLD_RPTX_DESC];
				if (IsValidObj(obj)) {
					Description = Convert.ToString(obj);
				}
				
				obj = dbReader[FLD_RPTX_ISSYS];
				if (IsValidObj(obj)) {
					// Convert.ToBoolean maps any nonzero number to true, so a stored 1 or -1 both
					// give true; a string other than True or False throws.
					IsSystem = Convert.ToBoolean(obj);
				}

				obj = dbReader[FLD_RPTX_RPTYP];
				if (IsValidObj(obj))
				{
                    // Convert.ToInt32 throws OverflowException for values outside the int range.
                    // The catch then logs and returns false; properties read before that column
                    // stay filled and the rest keep their old values.
                    ReportType = Convert.ToInt32(obj);
				}
				
				obj = dbReader[FLD_RPTX_TAB];
				if (IsValidObj(obj)) {
					TabPageMask = Convert.ToInt32(obj);
				}

				obj = dbReader[FLD_RPTX_FONT];
				if (IsValidObj(obj))
				{
					TitleFontSize = Convert.ToInt32(obj);
				}
				
				obj = dbReader[FLD_RPTX_HEADING];
				if (IsValidObj(obj))
				{
					HeadingFontSize = Convert.ToInt32(obj);
				}
				
				obj = dbReader[FLD_RPTX_COL];
				if (IsValidObj(obj))
				{
					ColumnFontSize = Convert.ToInt32(obj);
				}

				obj = dbReader[FLD_RPTX_PRE];
				if (IsValidObj(obj))
				{
                    PresetDateType = Convert.ToInt32(obj);
				}
				
				obj = dbReader[FLD_RPTX_MODE];
				if (IsValidObj(obj))
				{
					// ReportMode and PageOrientation are read as 64-bit values to match their long
					// properties, unlike the other int settings.
					ReportMode = Convert.ToInt64(obj);
				}
				
				obj = dbReader[FLD_RPTX_TOP_MRGN];
				if (IsValidObj(obj)) {
					TopMargin = Convert.ToDouble(obj);
				}
				
				obj = dbReader[FLD_RPTX_BTM_MRGN];
				if (IsValidObj(obj)) {
					BottomMargin = Convert.ToDouble(obj);
				}
				
				obj = dbReader[FLD_RPTX_RGHT_MRGN];
				if (IsValidObj(obj)) {
					RightMargin = Convert.ToDouble(obj);
				}
				
				obj = dbReader[FLD_RPTX_LFT_MRGN];
				if (IsValidObj(obj)) {
					LeftMargin = Convert.ToDouble(obj);
				}
				
				obj = dbReader[FLD_RPTX_PG_ORIEN];
				if (IsValidObj(obj)) {
					PageOrientation = Convert.ToInt64(obj);
				}
				
				// The dates are read last, so an exception on any earlier column leaves both dates
				// unread.
				obj = dbReader[FLD_RPTX_BEGIN];
				if (IsValidObj(obj)) {
					BeginDate = Convert.ToDateTime(obj);
				}
				
				obj = dbReader[FLD_RPTX_END];
				if (IsValidObj(obj)) {
					EndDate = Convert.ToDateTime(obj);
				}
				
				ret = true;
			} catch (Exception ex) {
				Upgrader.Instance.Log(LogMode.Error, "[ReportsExDAO::ReadDbValues] " + ex.Message);
			}

			return ret;
		}
		
		#endregion
	}
}
