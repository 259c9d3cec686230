namespace JalroLin.Data.DAO {
	using System;
	
	/// <summary>
	/// This class represent the ReportEnvelopes_old DAO from DBUpgrader
	/// </summary>
	public class ReportEnvelopesDAO : DAO {
		/// <summary>
		/// table name
		/// </summary>
		private const string TABLE_RE = "ReportEnvelopes";
		
		/// <summary>
		/// fields names
		/// </summary>
		private const string FLD_RE_ID = "ReportEnvelopeID";
		private const string FLD_RE_REPID = "ReportID";
		private const string FLD_RE_ENVID = "EnvelopeID";

		/// <summary>
		/// constructor
		/// </summary>
		private ReportEnvelopesDAO() : base() {
		}

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="daox">DAO object</param>
		public ReportEnvelopesDAO(DAO daox) : base(daox) {
		}
		
		#region Overriden Methods
		
		#region ReportEnvelopes Properties
		
		public long ReportEnvelopeID { get; set; }
		public long ReportID { get; set; }
		public long EnvelopeID { get; set; }
		
		#endregion
		
		#region Overriden Methods
		
		/// <summary>
		/// this function will reset all the properties for later use
		/// </summary>
		protected override void Reset() {
			// ReportEnvelopeID is not cleared here. Only SetID and CopyFromEx assign it.
			ReportID = 0;
			EnvelopeID = 0;
		}
		
		/// <summary>
		/// Copy the properties from DELETE Class into this
		/// </summary>
		/// <param name="dao">A DELETE Class object</param>
		/// <returns>true - if copy succeed, false - if it fails</returns>
		protected override bool CopyFromEx(DAO dao) {
			bool ret = false;
			
			ReportEnvelopesExDAO reobj = null;

			try {
				reobj = dao as ReportEnvelopesExDAO;
				
				ReportEnvelopeID = 0;
				// A null report or envelope name skips its map lookup, so that ID stays at its
				// current value (0 after Reset). Any lookup or conversion error is logged and
				// false is returned.
				if (reobj.ReportName != null) {
					ReportID = Convert.ToInt64(Upgrader.Instance.Mappings.ReportsMaps[reobj.ReportName]);
				}
				if (reobj.EnvelopeName != null) {
					EnvelopeID = Convert.ToInt64(Upgrader.Instance.Mappings.EnvelopesMaps[reobj.EnvelopeName]);
				}
				
				ret = true;
			} catch (Exception ex) {
				Upgrader.Instance.Log(LogMode.Error, "[ReportEnvelopesDAO::CopyFromEx] " + ex.Message);
			}
			
			return ret;
		}
		
		protected override void PrepareInsertSQL(ref string strSQL) {
			try {
				// Both IDs are written unconditionally, so an unmapped side is stored as 0.
				// Example: ReportID 4 with a null envelope name gives VALUES ( 4, 0 ).
				strSQL = "INSERT INTO ReportEnvelopes( ReportID, EnvelopeID ) " +
					"VALUES ( " +
					ReportID + ", " + EnvelopeID +
					" )";
			} catch (Exception ex) {
				Upgrader.Instance.Log(LogMode.Error, "[ReportEnvelopesDAO::PrepareInsertSQL] " + ex.Message);
			}
		}
		
		/// <summary>
		/// Set the ID of the object
		/// </summary>
		/// <param name="lID">the id of the object</param>
		protected override void SetID(long lID) {
			ReportEnvelopeID = lID;
		}
		
		#endregion

		#endregion
	}
}
