/*
 * Copies transaction records from TransactionsExDAO source objects into the target Transactions
 * table. The base constructor runs CopyFromEx, which takes every field across and maps Date and
 * Memo onto TrxDate and TrxMemo. PrepareInsertSQL writes them as one INSERT, with booleans as -1
 * or 0 and the date only when present, and SetID keeps the key read back after Insert.
 */
using System;
using System.Data.OleDb;

namespace JalroLin.Data.DAO
{
    public class TransactionsDAO : DAO
    {
        #region Constants
        private const string TABLE_TRANS = "Transactions";
        private const string FLD_TRANS_ID = "TransactionID";
        private const string FLD_TRANS_ISOP = "IsOpening";
        /// <summary>
        /// The INSERT uses this column spelling for the IsMemorized property.
        /// </summary>
        private const string FLD_TRANS_ISMEM = "IsMemroized";
        private const string FLD_TRANS_TYPE = "Type";
        private const string FLD_TRANS_DATE = "TrxDate";
        private const string FLD_TRANS_REF = "Ref";
        private const string FLD_TRANS_PAYEE = "Payee";
        private const string FLD_TRANS_CR = "CR";
        private const string FLD_TRANS_MEMO = "TrxMemo";
        private const string FLD_TRANS_ATLEN = "AttachmentLen";
        private const string FLD_TRANS_DUMMY = "Dummy";
        #endregion

        #region Constructors
        /// <summary>
        /// Private, so the only way to make an instance is the copy constructor from a source DAO.
        /// </summary>
        private TransactionsDAO()
        {
        }

        public TransactionsDAO(DAO daox)
            :
            base(daox)
        {
        }
        #endregion

        #region Properties
        public long TransactionID
        {
            get;
            set;
        }

        public bool IsOpening
        {
            get;
            set;
        }

        public bool IsMemorized
        {
            get;
            set;
        }

        public int Type
        {
            get;
            set;
        }

        /// <summary>
        /// Null means no date, and the INSERT then leaves out the TrxDate column.
        /// </summary>
        public Nullable<DateTime> TrxDate
        {
            get;
            set;
        }

        public string Ref
        {
            get;
            set;
        }

        public string Payee
        {
            get;
            set;
        }

        public string CR
        {
            get;
            set;
        }

        public string TrxMemo
        {
            get;
            set;
        }

        public long AttachmentLen
        {
            get;
            set;
        }

        public bool Dummy
        {
            get;
            set;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Clears the data fields and leaves TransactionID as it is.
        /// </summary>
        protected override void Reset()
        {
            IsOpening = false;
            IsMemorized = false;
            Type = 0;
            TrxDate = null;
            Ref = null;
            Payee = null;
            CR = null;
            TrxMemo = null;
            AttachmentLen = 0;
            Dummy = false;
        }

        protected override bool CopyFromEx(DAO dao)
        {
            bool bRes = false;

            TransactionsExDAO trxExDAO = null;

            try
            {
                // Another DAO type gives null, and the next property read throws into the catch,
                // which logs and returns false.
                trxExDAO = dao as TransactionsExDAO;

                // Stays 0 until SetID supplies the key from the insert.
                TransactionID = 0;
                IsOpening = trxExDAO.IsOpening;
                IsMemorized = trxExDAO.IsMemorized;
                Type = trxExDAO.Type;
                TrxDate = trxExDAO.Date;
                Ref = trxExDAO.Ref;
                Payee = trxExDAO.Payee;
                CR = trxExDAO.CR;
                TrxMemo = trxExDAO.Memo;
                AttachmentLen = trxExDAO.AttachmentLen;
                Dummy = trxExDAO.Dummy;

                bRes = true;
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[TransactionsDAO::CopyFromEx] " + e.Message);
            }

            return bRes;
        }

        protected override void PrepareInsertSQL(ref string strSQL)
        {
            try
            {
                // The date branch also supplies the opening quote for Ref, so the columns and
                // values stay aligned. With a date, the text after Type is ", '<date>', '<Ref>'";
                // without one it is ", '<Ref>'". Booleans become -1 or 0, so IsOpening true and
                // IsMemorized false give "VALUES ( -1, 0, ".
                strSQL = "INSERT INTO Transactions( IsOpening, IsMemroized, Type, "
                    + ((TrxDate.HasValue == true) ? "TrxDate, " : "")
                    + "Ref, Payee, CR, TrxMemo, AttachmentLen, Dummy ) VALUES ( "
                    + PrepareSQLNumber((IsOpening == true) ? DAO.DB_TRUE : 0)
                    + ", " + PrepareSQLNumber((IsMemorized == true) ? DAO.DB_TRUE : 0)
                    + ", " + Type + ", "
                    + ((TrxDate.HasValue == true) ? "'" + PrepareSQLDate(TrxDate) + "', '" : "'")
                    + PrepareSQLString(Ref) + "', '"
                    + PrepareSQLString(Payee) + "', '"
                    + PrepareSQLString(CR) + "', '"
                    + PrepareSQLString(TrxMemo) + "', "
                    + AttachmentLen + ", "
                    + PrepareSQLNumber((Dummy == true) ? DAO.DB_TRUE : 0)
                    + " )";
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[TransactionsDAO::PrepareInsertSQL] " + e.Message);
            }
        }

        protected override void SetID(long lID)
        {
            this.TransactionID = lID;
        }
        #endregion
    }
}
