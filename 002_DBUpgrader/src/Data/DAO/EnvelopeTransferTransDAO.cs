namespace JalroLin.Data.DAO {
	using System;
	
	/// <summary>
	/// This class represent the EnvelopeTransferTrans_old DAO from DBUpgrader
	/// </summary>
	public class EnvelopeTransferTransDAO : DAO {
		/// <summary>
		/// table name
		/// </summary>
		private const string TABLE_ETT = "EnvelopeTransferTrans";
		
		/// <summary>
		/// fields names
		/// </summary>
		private const string FLD_ETT_SUBTRANSID = "SubTransactionID";
		private const string FLD_ETT_TRANSID = "TransactionID";
		private const string FLD_ETT_SRC_ENVID = "SourceEnvelopeID";
		private const string FLD_ETT_TRG_ENVID = "TargetEnvelopeID";
		private const string FLD_ETT_AMT = "Amount";
		private const string FLD_ETT_TAG = "Tag";

		/// <summary>
		/// constructor
		/// </summary>
		private EnvelopeTransferTransDAO() : base() {
		}

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="daox">DAO object</param>
		public EnvelopeTransferTransDAO(DAO daox) : base(daox) {
		}
		
		#region Overriden Methods
		
		#region EnvelopeTransferTrans Properties
		
		public long SubTransactionID { get; set; }
		public long TransactionID { get; set; }
		public long SourceEnvelopeID { get; set; }
		public long TargetEnvelopeID { get; set; }
		public double Amount { get; set; }
		public string Tag { get; set; }
		
		#endregion
		
		#region Overriden Methods
		
		/// <summary>
		/// this function will reset all the properties for later use
		/// </summary>
		protected override void Reset() {
			// SubTransactionID is not cleared here. Only SetID and CopyFromEx assign it.
			TransactionID = 0;
			SourceEnvelopeID = 0;
			TargetEnvelopeID = 0;
			Amount = 0.0;
			Tag = null;
		}
		
		/// <summary>
		/// Copy the properties from DELETE Class into this
		/// </summary>
		/// <param name="dao">A DELETE Class object</param>
		/// <returns>true - if copy succeed, false - if it fails</returns>
		protected override bool CopyFromEx(DAO dao) {
			bool ret = false;
			
			EnvelopeTransferTransExDAO ettobj = null;

			try {
				// If dao is of another type, ettobj is null and the first member access throws.
				// The catch logs it and false is returned.
				ettobj = dao as EnvelopeTransferTransExDAO;

				SubTransactionID = 0;
				TransactionID = Convert.ToInt64(Upgrader.Instance.Mappings.TransactionsMaps[ettobj.TransactionID]);
				// A null envelope name skips its lookup, so that ID keeps its current value (0
				// after Reset). The insert then leaves that column out.
				if (ettobj.SourceEnvelopeName != null) {
					SourceEnvelopeID = Convert.ToInt64(Upgrader.Instance.Mappings.EnvelopesMaps[ettobj.SourceEnvelopeName]);
				}
				if (ettobj.TargetEnvelopeName != null) {
					TargetEnvelopeID = Convert.ToInt64(Upgrader.Instance.Mappings.EnvelopesMaps[ettobj.TargetEnvelopeName]);
				}
				Amount = ettobj.Amount;
				Tag = ettobj.Tag;
				
				ret = true;
			} catch(Exception ex) {
				Upgrader.Instance.Log(LogMode.Error, "[EnvelopeTransferTransDAO::CopyFromEx] " + ex.Message);
			}
			
			return ret;
		}
		
		protected override void PrepareInsertSQL(ref string strSQL) {
			try {
				// Any ID that is 0 or less is dropped from both the column list and the value
				// list. The two sets of conditions must stay identical to keep columns and values
				// aligned. Example: TransactionID 12, SourceEnvelopeID 0, TargetEnvelopeID 7 gives
				// columns (TransactionID, TargetEnvelopeID, Amount, Tag) and values (12, 7,
				// amount, 'tag').
				strSQL = "INSERT INTO EnvelopeTransferTrans( " +
					(0 < TransactionID ? "TransactionID, " : "") +
					(0 < SourceEnvelopeID ? "SourceEnvelopeID, " : "") +
					(0 < TargetEnvelopeID ? "TargetEnvelopeID, " : "") +
					"Amount, Tag ) " +
					"VALUES ( " +
					(0 < TransactionID ? (TransactionID + ", ") : "") +
					(0 < SourceEnvelopeID ? (SourceEnvelopeID + ", ") : "") +
					(0 < TargetEnvelopeID ? (TargetEnvelopeID + ", ") : "") +
					PrepareSQLNumber(Amount) + ", '" + PrepareSQLString(Tag) + "' )";
			} catch (Exception ex) {
				Upgrader.Instance.Log(LogMode.Error, "[EnvelopeTransferTransDAO::PrepareInsertSQL] " + ex.Message);
			}
		}
		
		/// <summary>
		/// Set the ID of the object
		/// </summary>
		/// <param name="lID">the id of the object</param>
		protected override void SetID(long lID) {
			SubTransactionID = lID;
		}
		
		#endregion

		#endregion
	}
}
