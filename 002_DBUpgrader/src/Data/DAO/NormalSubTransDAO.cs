/*
 * Builds a row for the NormalSubTrans table from a NormalSubTransExDAO. CopyFromEx turns the
 * source's TransactionID and envelope name into new IDs through the maps on
 * Upgrader.Instance.Mappings, and PrepareInsertSQL writes those values into an INSERT statement.
 * The sub-transaction ID is left out of the INSERT and reaches the object only through SetID.
 * CopyFromEx looks up each source key in the transaction and envelope maps, so those maps must be
 * filled before it runs.
 */
using System;
using System.Data.OleDb;

namespace JalroLin.Data.DAO {
    public class NormalSubTransDAO : DAO {
        #region Constructor
        /// <summary>
        /// The parameterless constructor is private, so outside code must build this object from
        /// another DAO.
        /// </summary>
        private NormalSubTransDAO() { }

        public NormalSubTransDAO(DAO daox) : base(daox) { }
        #endregion

        #region TableName
        private const string TABLE_NST = "NormalSubTrans";
        #endregion

        #region Fields
        private const string FLS_NST_ID        = "SubTransactionID";
        private const string FLD_NST_TRANSID   = "TransactionID";
        private const string FLD_NST_TEID      = "TargetEnvelopeID";
        private const string FLD_NST_AMT       = "Amount";
        private const string FLD_NST_TAG       = "Tag";
        #endregion

        #region Members
        /// <summary>
        /// required field, read only
        /// </summary>
        public long SubTransactionID { get; set; }

        /// <summary>
        /// required field
        /// </summary>
        public long TransactionID { get; set; }

        public long TargetEnvelopeID { get; set; }
        public double Amount { get; set; }
        public string Tag { get; set; }
        #endregion

        #region Methods
        protected override void Reset()
        {
            TransactionID = 0;
            TargetEnvelopeID = 0;
            Amount = 0;
            Tag = null;
        }

        protected override bool CopyFromEx(DAO dao)
        {
            bool bResult = false;
            NormalSubTransExDAO normalSubTransDAOx = null;

            try
            {
                // A source that is not a NormalSubTransExDAO yields null here. The next member
                // access then throws, which is logged and returns false.
                normalSubTransDAOx = dao as NormalSubTransExDAO;
                SubTransactionID = 0;
                TransactionID = Convert.ToInt64(Upgrader.Instance.Mappings.TransactionsMaps[normalSubTransDAOx.TransactionID]);
                // With no envelope name the lookup is skipped, and TargetEnvelopeID keeps its
                // current value, which Reset sets to 0.
                if (normalSubTransDAOx.TargetEnvelopeName != null)
                    TargetEnvelopeID = Convert.ToInt64(Upgrader.Instance.Mappings.EnvelopesMaps[normalSubTransDAOx.TargetEnvelopeName]);
                Amount = normalSubTransDAOx.Amount;
                Tag = normalSubTransDAOx.Tag;

                bResult = true;
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[NormalSubTransDAO::CopyFromEx] " + e.Message);
            }
            return bResult;
        }

        protected override void PrepareInsertSQL(ref string strSQL)
        {
            try
            {
                // The integer IDs are concatenated as they are, Amount goes through
                // PrepareSQLNumber, and Tag goes through PrepareSQLString inside single quotes.
                // For TransactionID 12 and TargetEnvelopeID 3, the VALUES list starts ( 12, 3, .
                strSQL = "INSERT INTO " + TABLE_NST +
                            "( " + FLD_NST_TRANSID + ", " +
                                    FLD_NST_TEID + ", " +
                                    FLD_NST_AMT + ", " +
                                    FLD_NST_TAG + " ) " +
                            "VALUES " +
                            "( " + TransactionID + ", " + TargetEnvelopeID + ", " +
                                    PrepareSQLNumber(Amount) + ", '" + PrepareSQLString(Tag) + "' )";

            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[NormalSubTransDAO::PrepareInsertSQL] " + e.Message);
            }
        }

        /// <summary>
        /// Stores the ID passed in as SubTransactionID, the one column the INSERT leaves out.
        /// </summary>
        protected override void SetID(long lID)
        {
            SubTransactionID = lID;
        }

        #endregion
    }
}
