namespace JalroLin.Data.DAO {
	using System;
	
	/// <summary>
	/// This class represent the ReportAccounts_old DAO from DBUpgrader
	/// </summary>
	public class ReportAccountsDAO : DAO {
		/// <summary>
		/// table name
		/// </summary>
		private const string TABLE_REP_ACTS = "ReportAccounts";
		
		/// <summary>
		/// fields names
		/// </summary>
		private const string FLS_RPA_ID = "ReportAccountID";
		private const string FLD_RPA_RPT_ID = "ReportID";
		private const string FLD_RPA_ACCT_ID = "AccountID";

		/// <summary>
		/// constructor
		/// </summary>
		private ReportAccountsDAO() : base() {
		}

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="daox">DAO object</param>
		public ReportAccountsDAO(DAO daox) : base(daox) {
		}
		
		#region Overriden Methods
		
		#region ReportAccounts Properties
		
		public long ReportAccountID { get; set; }
		public long ReportID { get; set; }
		public long AccountID { get; set; }
		
		#endregion
		
		#region Overriden Methods
		
		/// <summary>
		/// this function will reset all the properties for later use
		/// </summary>
		protected override void Reset() {
			// ReportAccountID is not cleared here. Only SetID and CopyFromEx assign it.
			ReportID = 0;
			AccountID = 0;
		}
		
		/// <summary>
		/// Copy the properties from DELETE Class into this
		/// </summary>
		/// <param name="dao">A DELETE Class object</param>
		/// <returns>true - if copy succeed, false - if it fails</returns>
		protected override bool CopyFromEx(DAO dao) {
			bool ret = false;
			
			ReportAccountsExDAO raobj = null;

			try {
				raobj = dao as ReportAccountsExDAO;
				
				ReportAccountID = 0;
				// A null name skips its lookup, leaving that ID at its current value (0 after
				// Reset). A failed lookup is logged and the copy returns false.
				if (raobj.ReportName != null) {
					ReportID = Convert.ToInt64(Upgrader.Instance.Mappings.ReportsMaps[raobj.ReportName]);
				}
				if (raobj.AccountName != null) {
					AccountID = Convert.ToInt64(Upgrader.Instance.Mappings.AccountsMaps[raobj.AccountName]);
				}
				
				ret = true;
			} catch (Exception ex) {
				Upgrader.Instance.Log(LogMode.Error, "[ReportAccountsDAO::CopyFromEx] " + ex.Message);
			}
			
			return ret;
		}
		
		protected override void PrepareInsertSQL(ref string strSQL) {
			try {
				// Both IDs are always written, even when 0. Example: a report mapped to 5 with a
				// null account name gives VALUES ( 5, 0 ).
				strSQL = "INSERT INTO ReportAccounts( ReportID, AccountID ) " +
					"VALUES ( " +
					ReportID + ", " + AccountID +
					" )";
			} catch (Exception ex) {
				Upgrader.Instance.Log(LogMode.Error, "[ReportAccountsDAO::PrepareInsertSQL] " + ex.Message);
			}
		}
		
		/// <summary>
		/// Set the ID of the object
		/// </summary>
		/// <param name="lID">the id of the object</param>
		protected override void SetID(long lID) {
			ReportAccountID = lID;
		}
		
		#endregion

		#endregion
	}
}
