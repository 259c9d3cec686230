/*
 * Reads one row of the HybridSubTrans table through an OleDbDataReader into typed members, with
 * the targets held as account and envelope names rather than IDs. Reset empties the members and
 * ReadDbValues fills them column by column, leaving a member untouched when IsValidObj rejects its
 * value. Any exception stops the read, is logged through Upgrader.Instance with the class and
 * method name, and makes ReadDbValues return false.
 */
using System;
using System.Data.OleDb;

namespace JalroLin.Data.DAO
{
    public class HybridSubTransExDAO : DAO
    {
        #region Constructor
        public HybridSubTransExDAO()
        {
        }
        #endregion

        #region TableName
        public const string TABLE_HST_EX = "HybridSubTrans";
        #endregion

        #region Fields
        private const string FLD_HSTX_SUBTRANS_ID = "SubTransactionID";
        private const string FLD_HSTX_TRANSID     = "TransactionID";
        private const string FLD_HSTX_ACTNAME     = "TargetAccountName";
        private const string FLD_HSTX_ENVNAME     = "TargetEnvelopeName";
        private const string FLD_HSTX_AMT         = "Amount";
        private const string FLD_HSTX_TAG         = "Tag";
        private const string FLD_HSTX_CR          = "CR";
        #endregion

        #region Members
        /// <summary>
        /// required field, read only
        /// </summary>
        public long SubTransactionID { get; set; }

         public long TransactionID { get; set; }
         public string TargetAccountName { get; set; }
         public string TargetEnvelopeName { get; set; }
         public double Amount { get; set; }
         public string Tag { get; set; }
         public string CR { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Resets everything but SubTransactionID, which only ReadDbValues overwrites.
        /// </summary>
        protected override void Reset()
        {
            TransactionID = 0;
            TargetAccountName = null;
            TargetEnvelopeName = null;
            // The float literal 0.0F is widened to the double 0.0.
            Amount = 0.0F;
            Tag = null;
            CR = null;
        }

        protected override bool ReadDbValues(OleDbDataReader dbReader)
        {
            bool bResult = false;
            object obj = null;

            try
            {
                // read possible null fields
                obj = dbReader[FLD_HSTX_SUBTRANS_ID];
                if (IsValidObj(obj))
                    SubTransactionID = Convert.ToInt64(obj);

                obj = dbReader[FLD_HSTX_TRANSID];
                if (IsValidObj(obj))
                    TransactionID = Convert.ToInt64(obj);

                obj = dbReader[FLD_HSTX_ACTNAME];
                if (IsValidObj(obj))
                    TargetAccountName = Convert.ToString(obj);

                obj = dbReader[FLD_HSTX_ENVNAME];
                if (IsValidObj(obj))
                    TargetEnvelopeName = Convert.ToString(obj);

                obj = dbReader[FLD_HSTX_AMT];
                if (IsValidObj(obj))
                    Amount = Convert.ToDouble(obj);

                obj = dbReader[FLD_HSTX_TAG];
                if (IsValidObj(obj))
                    Tag = Convert.ToString(obj);

                obj = dbReader[FLD_HSTX_CR];
                // CR is kept as text exactly as read, with no trimming or parsing.
                if (IsValidObj(obj))
                    CR = Convert.ToString(obj);

                bResult = true;
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[HybridSubTransExDAO::ReadDbValues] " + e.Message);
            }
            return bResult;
        }
        #endregion
    }
}
