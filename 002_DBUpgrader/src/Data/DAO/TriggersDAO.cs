/*
 * Converts a TriggersExDAO, whose catalyst and action are stored as text, into a Triggers row
 * whose catalyst and action are numeric IDs. CopyFromEx copies the name, both types and the
 * enabled flag. It resolves catalyst and action through Upgrader.Instance.Mappings, using the
 * income-source map for IncomeSource and the transaction map for Memorized. PrepareInsertSQL
 * writes the result with the two types cast to byte, and SetID stores the row ID passed in.
 */
using System;
using System.Data.OleDb;

namespace JalroLin.Data.DAO {
    public class TriggersDAO : DAO {
        #region Constructor
        private TriggersDAO() { }

        public TriggersDAO(DAO daox) : base(daox) { }
        #endregion

        #region TableName
        private const string TABLE_TRIG = "Triggers";
        #endregion

        #region Fields
        private const string FLD_TRIG_ID     = "TriggerID";
        private const string FLD_TRIG_NAME    = "TriggerName";
        private const string FLD_TRIG_CATLYST = "Catalyst";
        private const string FLD_TRIG_CATYPE  = "CatalystType";
        private const string FLD_TRIG_ACTION  = "TrgrAction";
        private const string FLD_TRIG_ACTTYPE = "ActionType";
        private const string FLD_TRIG_ENABLED = "Enabled";
        #endregion

        #region Members
        public long TriggerID { get; set; }

        public string TriggerName { get; set; }
        public long Catalyst { get; set; }
        /// <summary>
        /// The same CatActType enum as the source, so the type is copied without mapping.
        /// </summary>
        public CatActType CatalystType { get; set; }
        public long Action { get; set; }
        public CatActType ActionType { get; set; }
        public bool Enabled { get; set; }
        #endregion

        #region Methods
        protected override void Reset()
        {
            TriggerName = null;
            CatalystType = CatActType.None;
            Catalyst = 0;
            ActionType = CatActType.None;
            Action = 0;
            Enabled = false;
        }

        protected override bool CopyFromEx(DAO dao)
        {
            bool bResult = false;
            TriggersExDAO triggersDAOx = null;

            try
            {
                triggersDAOx = dao as TriggersExDAO;

                // Cleared so that no ID from an earlier copy survives; the insert does not write
                // it.
                TriggerID = 0;

                // map trigger name
                TriggerName = triggersDAOx.TriggerName;

                // map catalyst and catalyst type
                CatalystType = triggersDAOx.CatalystType;
                // For a Memorized catalyst the text is parsed as a number first, so "42" looks up
                // TransactionsMaps[42]. A non-numeric string throws FormatException and the copy
                // returns false. Any other catalyst type leaves Catalyst unchanged.
                if (triggersDAOx.Catalyst != null)
                {
                    if (CatActType.IncomeSource == triggersDAOx.CatalystType)
                        Catalyst = Convert.ToInt64(Upgrader.Instance.Mappings.IncomeSourcesMaps[triggersDAOx.Catalyst]);
                    else if (CatActType.Memorized == triggersDAOx.CatalystType)
                        Catalyst = Convert.ToInt64(Upgrader.Instance.Mappings.TransactionsMaps[Convert.ToInt64(triggersDAOx.Catalyst)]);
                }

                // map action and action type
                ActionType = triggersDAOx.ActionType;
                // The action side is guarded by ActionType not being None rather than by a null
                // check on Action. The same two types pick the map as for the catalyst, and any
                // other type leaves Action at its current value.
                if (triggersDAOx.ActionType != CatActType.None)
                {
                    if (CatActType.IncomeSource == triggersDAOx.ActionType)
                        Action = Convert.ToInt64(Upgrader.Instance.Mappings.IncomeSourcesMaps[triggersDAOx.Action]);
                    else if (CatActType.Memorized == triggersDAOx.ActionType)
                        Action = Convert.ToInt64(Upgrader.Instance.Mappings.TransactionsMaps[Convert.ToInt64(triggersDAOx.Action)]);
                }

                // map enabled
                Enabled = triggersDAOx.Enabled;

                bResult = true;
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[TriggersDAO::CopyFromEx] " + e.Message);
            }
            return bResult;
        }

        protected override void PrepareInsertSQL(ref string strSQL)
        {
            try
            {
                // Column names are written literally, and the action goes to TrgrAction. Both enum
                // values are cast to byte, TriggerName is quoted through PrepareSQLString, and
                // Enabled becomes DAO.DB_TRUE or 0.
                strSQL =    "INSERT INTO Triggers " +
                            "( TriggerName, Catalyst, CatalystType, TrgrAction, ActionType, Enabled ) " +
                            "VALUES " +
                            "( '" +
                                PrepareSQLString(TriggerName) + "', " +
                                Catalyst + ", " +
                                (byte)CatalystType + ", " +
                                Action + ", " +
                                (byte)ActionType + ", " +
                                PrepareSQLNumber((Enabled == true) ? DAO.DB_TRUE : 0) + " )";

            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[TriggersDAO::PrepareInsertSQL] " + e.Message);
            }
        }

        protected override void SetID(long lID)
        {
            // Stores the ID passed in as TriggerID, which the INSERT leaves out.
            TriggerID = lID;
        }

        #endregion
    }
}
