namespace JalroLin.Data.DAO {
	using System;
	using System.Data;
	using System.Data.OleDb;

	
	/// <summary>
	/// This class represent the Attachments_old DAO from DBUpgrader
	/// </summary>
	public class AttachmentsDAO : DAO {
		/// <summary>
		/// table name
		/// </summary>
		private const string TABLE_ATTACH = "Attachments";
		
		/// <summary>
		/// fields names
		/// </summary>
		private const string FLD_ATTACH_ID = "SubTransactionID";
		private const string FLD_ATTACH_TRANSID = "TransactionID";
		private const string FLD_ATTACH_LENGTH = "AttachmentLength";
		private const string FLD_ATTACH_DATA = "AttachmentData";
		private const string FLD_ATTACH_NAME = "AttachmentName";
		private const string FLD_ATTACH_FIX = "NeedFix";
		
		/// <summary>
		/// parameter name
		/// </summary>
		private const string PARAM_DATA = "@_DATA";

		/// <summary>
		/// constructor
		/// </summary>
		private AttachmentsDAO() : base() {
		}

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="daox">DAO object</param>
		public AttachmentsDAO(DAO daox) : base(daox) {
		}
		
		#region Overriden Methods
		
		#region Attachments Properties
		
		public long AttachmentID { get; set; }
		public long TransactionID { get; set; }
		public long AttachmentLength { get; set; }
		public byte[] AttachmentData { get; set; }
		public string AttachmentName { get; set; }
		public bool NeedFix { get; set; }
		
		#endregion
		
		#region Overriden Methods
		
		/// <summary>
		/// this function will reset all the properties for later use
		/// </summary>
		protected override void Reset() {
			// AttachmentID is not cleared here. Only SetID and CopyFromEx assign it.
			TransactionID = 0;
			AttachmentLength = 0;
			AttachmentData = null;
			AttachmentName = null;
			NeedFix = false;
		}

		/// <summary>
		/// Copy the properties from DELETE Class into this
		/// </summary>
		/// <param name="dao">A DELETE Class object</param>
		/// <returns>true - if copy succeed, false - if it fails</returns>
		protected override bool CopyFromEx(DAO dao) {
			bool ret = false;
			
			AttachmentsEXDAO aobj = null;

			try {
				// If dao is not an AttachmentsEXDAO, aobj is null and the first property read
				// throws. The catch logs it and the method returns false.
				aobj = dao as AttachmentsEXDAO;

				AttachmentID = 0;
				// The new TransactionID is looked up in the transaction map, keyed by the source
				// row's TransactionID. A failed lookup or conversion is logged and the copy
				// returns false.
				TransactionID = Convert.ToInt64(Upgrader.Instance.Mappings.TransactionsMaps[aobj.TransactionID]);
				AttachmentLength = aobj.AttachmentLength;
				AttachmentData = aobj.AttachmentData;
				AttachmentName = aobj.AttachmentName;
				NeedFix = aobj.NeedFix;
				
				ret = true;
			} catch(Exception ex) {
				Upgrader.Instance.Log(LogMode.Error, "[AttachmentsDAO::CopyFromEx] " + ex.Message);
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
				// OleDb binds parameters by position. This single binary parameter fills the one
				// @_DATA placeholder in the insert statement, so any added parameter or
				// placeholder must keep both in the same order.
				dbParam = dbCommand.CreateParameter();
				dbParam.ParameterName = PARAM_DATA;
				dbParam.Value = AttachmentData;
				dbParam.DbType = DbType.Binary;
				
				dbCommand.Parameters.Add(dbParam);
			} catch {
			}
		}
		
		protected override void PrepareInsertSQL(ref string strSQL) {
			try {
				strSQL = "INSERT INTO Attachments ( TransactionID, AttachmentLength, AttachmentData, "+
					"AttachmentName, NeedFix ) VALUES ( " +
					TransactionID + ", " + AttachmentLength + ", @_DATA, " +
					"'" + PrepareSQLString(AttachmentName) + "', " + PrepareSQLNumber(NeedFix ? DAO.DB_TRUE : 0) + " )";
			} catch (Exception ex) {
				Upgrader.Instance.Log(LogMode.Error, "[AttachmentsDAO::PrepareInsertSQL] " + ex.Message);
			}
		}
		
		/// <summary>
		/// Set the ID of the object
		/// </summary>
		/// <param name="lID">the id of the object</param>
		protected override void SetID(long lID) {
			AttachmentID = lID;
		}
		
		#endregion

		#endregion ClassMethods
	}
}
