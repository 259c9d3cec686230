/*
 * Reads one row of the Triggers table, where catalyst and action are held as text, into typed
 * members through an OleDbDataReader. Reset clears every member and ReadDbValues fills them in
 * column order, skipping values IsValidObj rejects. The two type columns are read as bytes and
 * cast to CatActType. TriggersDAO.CopyFromEx later resolves the text into IDs according to those
 * types.
 */
using System;
using System.Data.OleDb;

namespace JalroLin.Data.DAO
{
    public class TriggersExDAO : DAO
    {
        #region Constructor
        public TriggersExDAO()
        {
        }
        #endregion

        #region TableName
        public const string TABLE_TRIG_EX = "Triggers";
        #endregion

        #region Fields
        private const string FLD_TRIGX_NAME    = "TriggerName";
        private const string FLD_TRIGX_CATLYST = "Catalyst";
        private const string FLD_TRIGX_CATYPE  = "CatalystType";
        /// <summary>
        /// This reader's action column is Action, while TriggersDAO writes to TrgrAction.
        /// </summary>
        private const string FLD_TRIGX_ACTION  = "Action";
        private const string FLD_TRIGX_ACTTYPE = "ActionType";
        private const string FLD_TRIGX_ENABLED = "Enabled";
        #endregion

        #region Members
        public string TriggerName { get; set; }
        /// <summary>
        /// Text so that it can carry either an income-source name or a transaction number in string
        /// form, as TriggersDAO reads it according to CatalystType.
        /// </summary>
        public string Catalyst { get; set; }
        public CatActType CatalystType { get; set; }
        public string Action { get; set; }
        public CatActType ActionType { get; set; }
        public bool Enabled { get; set; }
        #endregion

        #region Methods
        protected override void Reset()
        {
            TriggerName = null;
            CatalystType = CatActType.None;
            Catalyst = null;
            ActionType = CatActType.None;
            Action = null;
            Enabled = false;
        }

        protected override bool ReadDbValues(OleDbDataReader dbReader)
        {
            bool bResult = false;
            object obj = null;

            try
            {
                // read possible null fields
                obj = dbReader[FLD_TRIGX_NAME];
                if (IsValidObj(obj))
                    TriggerName = Convert.ToString(obj);

                obj = dbReader[FLD_TRIGX_CATLYST];
                if (IsValidObj(obj))
                    Catalyst = Convert.ToString(obj);

                obj = dbReader[FLD_TRIGX_CATYPE];
                // Convert.ToByte throws OverflowException above 255, and the cast accepts any byte
                // whether or not CatActType names that value.
                if (IsValidObj(obj))
                    CatalystType = (CatActType)Convert.ToByte(obj);

                obj = dbReader[FLD_TRIGX_ACTION];
                if (IsValidObj(obj))
                    Action = Convert.ToString(obj);

                obj = dbReader[FLD_TRIGX_ACTTYPE];
                if (IsValidObj(obj))
                    ActionType = (CatActType)Convert.ToByte(obj);

                obj = dbReader[FLD_TRIGX_ENABLED];
                if (IsValidObj(obj))
                    Enabled = Convert.ToBoolean(obj);

                bResult = true;
            }
            catch (Exception e)
            {
                // The error is logged and false is returned; members already read keep their
                // values.
                Upgrader.Instance.Log(LogMode.Error, "[TriggersExDAO::ReadDbValues]" + e.Message);
            }
            return bResult;
        }
        #endregion
    }
}
