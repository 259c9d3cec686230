/*
 * Builds one AccountTransferTrans row from a source-side transfer record. CopyFromEx reads an
 * AccountTransferTransExDAO and swaps its transaction ID and its source and target account names
 * for new IDs held in Upgrader.Instance.Mappings. It copies the amount, CR and tag unchanged.
 * PrepareInsertSQL then writes these properties into one literal INSERT statement, and SetID
 * stores the key afterwards. The transaction and account mappings are read inside CopyFromEx, so
 * they have to hold the source keys before a transfer is copied.
 */
using System;

namespace JalroLin.Data.DAO
{
    public class AccountTransferTransDAO : DAO
    {
        #region Constants
        private const string TABLE_ATTRANS = "AccountTransferTrans";
        private const string FLD_ATTRANS_SUB_TRANSID = "SubTransactionID";
        private const string FLD_ATTRANS_TRANSID = "TransactionID";
        private const string FLD_ATTRANS_SRC_ACTID = "SourceAccountID";
        private const string FLD_ATTRANS_TRG_ACTID = "TargetAccountID";
        private const string FLD_ATTRANS_AMT = "Amount";
        private const string FLD_ATTRANS_CR = "CR";
        private const string FLD_ATTRANS_TAG = "Tag";
        #endregion Constants

        #region Construction
        /// <summary>
        /// Private, so instances can only be made through the constructor that takes a DAO.
        /// </summary>
        private AccountTransferTransDAO() : base()
        { }

        public AccountTransferTransDAO(DAO daox) : 
            base(daox)
        {}
        #endregion Construction

        #region Properties

        /// <summary>
        /// Key of the new row. CopyFromEx sets it to 0, and only SetID gives it a real value.
        /// </summary>
        public long SubTransactionID
        {
            get;
            set;
        }

        public long TransactionId
        {
            get;
            set;
        }

        public long SourceAccountId
        {
            get;
            set;
        }

        public long TargetAccountId
        {
            get;
            set;
        }

        public double Amount
        {
            get;
            set;
        }

        public string CR
        {
            get;
            set;
        }

        public string Tag
        {
            get;
            set;
        }
        #endregion Properties

        #region DAO Implementations
        /// <summary>
        /// SubTransactionID is not touched here. CopyFromEx zeroes it and SetID sets it.
        /// </summary>
        protected override void Reset()
        {
            this.TransactionId = 0;
            this.SourceAccountId = 0;
            this.TargetAccountId = 0;
            this.Amount = 0;
            this.CR = null;
            this.Tag = null;
        }

        protected override bool CopyFromEx( DAO dao )
        {
            bool bSuccess = false;       

            AccountTransferTransExDAO attransExDAO = null;

            try
            {
                // The as-cast gives null for any other DAO type. The first member read below then
                // throws, and the catch logs the error and returns false.
                attransExDAO = dao as AccountTransferTransExDAO;
                
                #region SubTransactionID
                this.SubTransactionID = 0;
                #endregion SubTransactionID

                #region TransactionId
                // The source transaction ID is looked up in TransactionsMaps, and the result is
                // turned into a long with Convert.ToInt64. A failure in either the lookup or the
                // conversion ends the copy in the catch block.
                this.TransactionId = Convert.ToInt64(Upgrader.Instance.Mappings.TransactionsMaps[attransExDAO.TransactionId]);
                #endregion TransactionId

                #region SourceAccountName
                {
                    // A null source name skips the lookup, so SourceAccountId keeps its current
                    // value, which Reset sets to 0.
                    if (attransExDAO.SourceAccountName != null)
                    {
                        this.SourceAccountId = Convert.ToInt64(Upgrader.Instance.Mappings.AccountsMaps[attransExDAO.SourceAccountName]);
                    }
                }
                #endregion SourceAccountName

                #region TargetAccountName
                {
                    // Same rule as the source account: a null name means no lookup, and the prior
                    // value (0 after Reset) stays.
                    if (attransExDAO.TargetAccountName != null)
                    {
                        this.TargetAccountId = Convert.ToInt64(Upgrader.Instance.Mappings.AccountsMaps[attransExDAO.TargetAccountName]);
                    }
                }
                #endregion TargetAccountName
                
                #region Amount
                {
                    this.Amount = attransExDAO.Amount;
                }
                #endregion Amount

                #region CR
                this.CR = attransExDAO.CR;
                #endregion CR

                #region Tag
                this.Tag = attransExDAO.Tag;
                #endregion Tag

                bSuccess = true;
            }
            catch (Exception ex)
            {
                // Errors are logged with a class-and-method tag and not rethrown. The caller sees
                // them only through the false result.
                Upgrader.Instance.Log(LogMode.Error, "[AccountTransferTransDAO::CopyFromEx] " + ex.Message);
            }

            return bSuccess;
        }

        protected override void PrepareInsertSQL(ref string strSQL)
        {
            try
            {
                // The IDs and Amount go in unquoted. CR and Tag go through PrepareSQLString and
                // sit inside single quotes. SubTransactionID is not listed, so the database fills
                // that column.
                strSQL = "INSERT INTO  AccountTransferTrans ( TransactionID, SourceAccountID, TargetAccountID, Amount, CR, Tag ) VALUES ( "
                    + this.TransactionId + ", " + this.SourceAccountId + ", " + this.TargetAccountId + ", " + PrepareSQLNumber(this.Amount) + ", '"
                    + this.PrepareSQLString(this.CR) + "', '" + this.PrepareSQLString(this.Tag) + "' )";
            }
            catch (Exception ex)
            {
                // On an exception strSQL keeps the value the caller passed in, because the ref
                // parameter is assigned only after the whole expression has been built.
                Upgrader.Instance.Log(LogMode.Error, "[AccountTransferTransDAO::PrepareInsertSQL] " + ex.Message);
            }
        }

        /// <summary>
        /// Stores the ID it is given as SubTransactionID, the one key column the INSERT leaves out.
        /// </summary>
        protected override void SetID(long lID)
        {
            this.SubTransactionID = lID;
        }
        #endregion DAO Implementations
    }
}
