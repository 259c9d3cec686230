/*
 * Turns a NormalTransExDAO into a row for the NormalTrans table. CopyFromEx maps the source
 * transaction ID and account name to new IDs through Upgrader.Instance.Mappings, and
 * PrepareInsertSQL writes both as bare numbers into an INSERT. There is no SetID override;
 * TransactionID is inserted directly, taken from the mapping.
 */
using System;
using System.Data.OleDb;

namespace JalroLin.Data.DAO {
    public class NormalTransDAO : DAO {
        #region Constructor
        private NormalTransDAO() { }

        public NormalTransDAO(DAO daox) : base(daox) { }
        #endregion

        #region TableName
        private const string TABLE_NT = "NormalTrans";
        #endregion

        #region Fields
        private const string FLD_NT_TRANSID     = "TransactionID";
        private const string FLD_NT_SRC_ACCT_ID = "SourceAccountID";
        #endregion

        #region Members
        /// <summary>
        /// required field
        /// </summary>
        public long TransactionID { get; set; }

        public long SourceAccountID { get; set; }

        #endregion

        #region Methods
        protected override void Reset()
        {
            TransactionID = 0;
            SourceAccountID = 0;
        }

        protected override bool CopyFromEx(DAO dao)
        {
            bool bResult = false;
            NormalTransExDAO normalTransDAOx = null;

            try
            {
                // If the source is of another type, as gives null and the following read throws,
                // which is logged and returns false.
                normalTransDAOx = dao as NormalTransExDAO;
                TransactionID = Convert.ToInt64(Upgrader.Instance.Mappings.TransactionsMaps[normalTransDAOx.TransactionID]);
                // A null account name skips the lookup, so SourceAccountID stays at its current
                // value, 0 after Reset.
                if (normalTransDAOx.SourceAccountName != null)
                    SourceAccountID = Convert.ToInt64(Upgrader.Instance.Mappings.AccountsMaps[normalTransDAOx.SourceAccountName]);

                bResult = true;
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[NormalTransDAO::CopyFromEx] " + e.Message);
            }
            return bResult;
        }

        protected override void PrepareInsertSQL(ref string strSQL)
        {
            try
            {
                // Both values are longs, so they go in without quotes or PrepareSQL helpers. IDs 5
                // and 2 give VALUES ( 5, 2 ).
                strSQL =    "INSERT INTO " + TABLE_NT +
                            "( " + FLD_NT_TRANSID + ", " +
                                    FLD_NT_SRC_ACCT_ID + " ) " +
                            "VALUES " +
                            "( " + TransactionID + ", " + SourceAccountID + " )";

            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[NormalTransDAO::PrepareInsertSQL] " + e.Message);
            }
        }
        #endregion
    }
}
