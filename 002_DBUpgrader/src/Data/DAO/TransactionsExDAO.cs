/*
 * Reads one row of the source Transactions table into properties through ReadDbValues, using the
 * column names held in the constants. The row carries flags (opening, memorized, dummy), a type
 * number, an optional date, text fields and an attachment length. Each column is read and
 * converted in turn. A value that IsValidObj rejects leaves its property at the value Reset gave
 * it, and an exception stops the read, is logged, and makes the method return false.
 */
using System;
using System.Data.OleDb;

namespace JalroLin.Data.DAO
{
    public class TransactionsExDAO : DAO
    {
        #region Constants
        /// <summary>
        /// Public, unlike the column names, so code outside this class can refer to the source
        /// table by this constant.
        /// </summary>
        public const string TABLE_TRANS_EX = "Transactions";
        private const string FLD_TRANSX_ID = "TransactionID";
        private const string FLD_TRANSX_ISOP = "IsOpening";
        private const string FLD_TRANSX_ISMEM = "IsMemroized";
        private const string FLD_TRANSX_TYPE = "Type";
        private const string FLD_TRANSX_DATE = "Date";
        private const string FLD_TRANSX_REF = "Ref";
        private const string FLD_TRANSX_PAYEE = "Payee";
        private const string FLD_TRANSX_CR = "CR";
        private const string FLD_TRANSX_MEMO = "Memo";
        private const string FLD_TRANSX_ATLEN = "AttachmentLen";
        private const string FLD_TRANSX_DUMMY = "Dummy";
        #endregion Constants

        #region Properties
        /// <summary>
        /// Source-side ID. Other DAOs here translate it through TransactionsMaps.
        /// </summary>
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
        /// Nullable, so a row whose date IsValidObj rejects keeps null after Reset.
        /// </summary>
        public DateTime? Date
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

        public string Memo
        {
            get;
            set;
        }

        /// <summary>
        /// Read as a long through Convert.ToInt64.
        /// </summary>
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
        #endregion Properties

        #region DAO Overrides
        /// <summary>
        /// TransactionID is not cleared here. ReadDbValues overwrites it when the column holds a
        /// value that IsValidObj accepts.
        /// </summary>
        protected override void Reset()
        {
            this.IsOpening = false;
            this.IsMemorized = false;
            this.Type = 0;
            this.Date = null;
            this.Ref = null;
            this.Payee = null;
            this.CR = null;
            this.Memo = null;
            this.AttachmentLen = 0;
            this.Dummy = false;
        }
        /// <summary>
        /// Columns are read in the order below. If the reader indexer throws for a missing column,
        /// or a conversion fails, the rest is skipped and the properties set so far stay set.
        /// </summary>
        protected override bool ReadDbValues(OleDbDataReader dbReader)
        {
            bool bSuccess = false;

            object objValue = null;

            try
            {
                #region Transaction ID
                objValue = dbReader[FLD_TRANSX_ID];
                if (IsValidObj(objValue))
                {
                    this.TransactionID = Convert.ToInt64(objValue);
                }
                #endregion Transaction ID

                #region IsOpening
                objValue = dbReader[FLD_TRANSX_ISOP];
                if (IsValidObj(objValue))
                {
                    // Convert.ToBoolean turns a nonzero number into true and zero into false, and
                    // parses "True" and "False" text. IsMemorized and Dummy use the same
                    // conversion.
                    this.IsOpening = Convert.ToBoolean(objValue);
                }
                #endregion IsOpening

                #region IsMemorized
                objValue = dbReader[FLD_TRANSX_ISMEM];
                if (IsValidObj(objValue))
                {
                    this.IsMemorized = Convert.ToBoolean(objValue);
                }
                #endregion IsMemorized

                #region Type
                objValue = dbReader[FLD_TRANSX_TYPE];
                if (IsValidObj(objValue))
                {
                    // Convert.ToInt32 throws OverflowException for a number outside the int range.
                    // The catch turns that into a false return.
                    this.Type = Convert.ToInt32(objValue);
                }
                #endregion Type

                #region Date
                objValue = dbReader[FLD_TRANSX_DATE];
                if (IsValidObj(objValue))
                {
                    // Convert.ToDateTime accepts a DateTime as it is and parses text with the
                    // current culture. Text it cannot parse throws and ends the read.
                    this.Date = Convert.ToDateTime(objValue);
                }
                #endregion Date

                #region Ref
                objValue = dbReader[FLD_TRANSX_REF];
                if (IsValidObj(objValue))
                {
                    this.Ref = Convert.ToString(objValue);
                }
                #endregion Ref

                #region Payee
                objValue = dbReader[FLD_TRANSX_PAYEE];
                if (IsValidObj(objValue))
                {
                    this.Payee = Convert.ToString(objValue);
                }
                #endregion Payee

                #region CR
                objValue = dbReader[FLD_TRANSX_CR];
                if (IsValidObj(objValue))
                {
                    // Kept as text. AccountTransferTransDAO copies CR from its source record into
                    // a quoted SQL string in the same way.
                    this.CR = Convert.ToString(objValue);
                }
                #endregion CR

                #region Memo
                objValue = dbReader[FLD_TRANSX_MEMO];
                if (IsValidObj(objValue))
                {
                    this.Memo = Convert.ToString(objValue);
                }
                #endregion Memo

                #region AttachmentLen
                objValue = dbReader[FLD_TRANSX_ATLEN];
                if (IsValidObj(objValue))
                {
                    // Convert.ToInt64 widens smaller integer types and rounds a fractional value
                    // to the nearest whole number.
                    this.AttachmentLen = Convert.ToInt64(objValue);
                }
                #endregion AttachmentLen

                #region Dummy
                objValue = dbReader[FLD_TRANSX_DUMMY];
                if (IsValidObj(objValue))
                {
                    this.Dummy = Convert.ToBoolean(objValue);
                }
                #endregion Dummy

                bSuccess = true;
            }
            catch (Exception ex)
            {
                // Logged, not rethrown. The false return is the only signal the caller gets.
                Upgrader.Instance.Log(LogMode.Error, "[TransactionsExDAO::ReadDbValues] " + ex.Message);
            }

            return bSuccess;
        }
        #endregion DAO Overrides        
    }
}
