/*
 * Builds a Payee row from a MappingPayeesExDAO. The import name becomes Signature and the
 * replacement becomes PayeeName, while an assigned envelope or account is turned into a MapType
 * plus an EntityID looked up in Upgrader.Instance.Mappings. PrepareInsertSQL then writes these
 * five columns into an INSERT, leaving ID to SetID.
 */
using JalroLin.Utilities;
using System;
using System.Data.OleDb;

namespace JalroLin.Data.DAO {
    public class PayeeDAO : DAO {
        #region Constructor
        public PayeeDAO() { }
        public PayeeDAO(DAO daox) : base(daox) { }
        #endregion

        #region TableName
        private const string TABLE_PAYEE = "Payee";
        #endregion

        #region Fields
        private const string FLD_PAY_ID      = "ID";
        private const string FLD_PAY_SIGN    = "Signature";
        private const string FLD_PAY_NAME    = "PayeeName";
        private const string FLD_PAY_MTYPE   = "MapType";
        private const string FLD_PAY_MRULE   = "MapRule";
        private const string FLD_PAY_EID     = "EntityID";
        #endregion

        #region Members
        /// <summary>
        /// required field, read only
        /// </summary>
        public long ID { get; set; }

        public string Signature { get; set; }
        public string PayeeName { get; set; }
        public int MapType { get; set; }
        public int MapRule { get; set; }
        public long EntityID { get; set; }

        #endregion

        #region Methods
        protected override void Reset()
        {
            Signature = null;
            PayeeName = null;
            // The enum values are stored in int members through Convert.ToInt16. A fresh payee is
            // unmapped with rule Both.
            MapType = Convert.ToInt16(JalroLin.Data.DAO.MapType.None);
            MapRule = Convert.ToInt16(JalroLin.Data.DAO.MapRule.Both);
            EntityID = 0;
            ID = 0;
        }

        protected override bool CopyFromEx(DAO dao)
        {
            bool bResult = false;
            MappingPayeesExDAO payeeDAOx = null;

            try
            {
                payeeDAOx = dao as MappingPayeesExDAO;

                Signature = payeeDAOx.ImportPayee;
                PayeeName = payeeDAOx.ReplacePayee;
                // Envelope wins when both an envelope and an account are assigned. The account
                // branch is reached only when the envelope name is null.
                if (payeeDAOx.AssignEnvelope != null)
                {
                    MapType = Convert.ToInt16(JalroLin.Data.DAO.MapType.Envelope);
                    EntityID = Convert.ToInt64(Upgrader.Instance.Mappings.EnvelopesMaps[payeeDAOx.AssignEnvelope]);
                }
                else if (payeeDAOx.AssignAccount != null)
                {
                    MapType = Convert.ToInt16(JalroLin.Data.DAO.MapType.Account);
                    // Account names are resolved through AccountsMaps, keyed by the same name
                    // string held in the source.
                    EntityID = Convert.ToInt64(Upgrader.Instance.Mappings.AccountsMaps[payeeDAOx.AssignAccount]);
                }
                // With neither assigned, MapType and EntityID keep their current values, None and
                // 0 after Reset. MapRule is set to Both in every case.
                MapRule = Convert.ToInt16(JalroLin.Data.DAO.MapRule.Both);
                bResult = true;
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[PayeeDAO::CopyFromEx] " + e.Message);
            }
            return bResult;
        }

        protected override void PrepareInsertSQL(ref string strSQL)
        {
            try
            {
                // Table and column names are written literally here rather than from the constants
                // above. The two strings go inside quotes through PrepareSQLString, while MapType,
                // MapRule and EntityID are appended as plain numbers, so EntityID 9 ends the
                // statement with 9).
                strSQL =    "INSERT INTO Payee( Signature, PayeeName, MapType, MapRule, EntityID ) VALUES ('" +
                            PrepareSQLString(Signature) + "', '" +
                            PrepareSQLString(PayeeName) + "', " +
                            MapType + ", " +
                            MapRule + ", " +
                            EntityID + ")";
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[PayeeDAO::PrepareInsertSQL] " + e.Message);
            }
        }

        /// <summary>
        /// Receives the payee's row ID, which the INSERT does not supply.
        /// </summary>
        protected override void SetID(long lID)
        {
            ID = lID;
        }

        #endregion
    }
}
