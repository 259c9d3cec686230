/*
 * Holds one row of the source AccountTransferTrans table, with the source and target accounts kept
 * by name rather than by ID. ReadDbValues overrides DAO and copies the columns into the matching
 * properties one by one, in order. A column that IsValidObj rejects leaves its property unchanged.
 * Any exception, such as a failed conversion or a column name the reader lacks, is logged through
 * Upgrader.Instance and makes the read return false.
 */
using System;
using System.Data.OleDb;
using JalroLin;

namespace JalroLin.Data.DAO
{
    public class AccountTransferTransExDAO : DAO
    {
        #region Constants
        public const string TABLE_ATTRANS_EX = "AccountTransferTrans";
        private const string FLD_ATTRANSX_ID  = "SubTransactionID";
        private const string FLD_ATTRANSX_TRANSID = "TransactionID";
        private const string FLD_ATTRANSX_SRC_ACTNAME = "SourceAccountName";
        private const string FLD_ATTRANSX_TRG_ACTNAME = "TargetAccountName";
        private const string FLD_ATTRANSX_AMT = "Amount";
        private const string FLD_ATTRANSX_CR = "CR";
        private const string FLD_ATTRANSX_TAG = "Tag";
        #endregion Constants

        #region Properties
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
        public string SourceAccountName
        {
            get;
            set;
        }
        public string TargetAccountName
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

        #region Events
        /// <summary>
        /// SubTransactionID is not cleared here, unlike every other property.
        /// </summary>
        protected override void Reset()
        {
            TransactionId = 0;
            SourceAccountName = null;
            TargetAccountName = null;
            Amount = 0;
            CR = null;
            Tag = null;
        }

        /// <summary>
        /// The result is true only when all seven columns were read without an exception; a failure
        /// partway leaves the earlier properties set and the later ones unchanged.
        /// </summary>
        protected override bool ReadDbValues(OleDbDataReader dbReader)
        {
            bool blnResult = false;
            object objTemp = null;

            try
            {
                objTemp = dbReader[FLD_ATTRANSX_ID];

                if (IsValidObj(objTemp))
                {
                    // Convert.ToInt64 accepts any numeric column type and rounds fractions to
                    // even, so 5.5 gives 6 and 4.5 gives 4.
                    SubTransactionID = Convert.ToInt64(objTemp);
                }

                objTemp = dbReader[FLD_ATTRANSX_TRANSID];

                if (IsValidObj(objTemp))
                {
                    TransactionId = Convert.ToInt64(objTemp);
                }

                objTemp = dbReader[FLD_ATTRANSX_SRC_ACTNAME];
                if (IsValidObj(objTemp))
                {
                    SourceAccountName = Convert.ToString(objTemp);
                }

                objTemp = dbReader[FLD_ATTRANSX_TRG_ACTNAME];
                if (IsValidObj(objTemp))
                {
                    TargetAccountName = Convert.ToString(objTemp);
                }

                objTemp = dbReader[FLD_ATTRANSX_AMT];

                if (IsValidObj(objTemp))
                {
                    Amount = Convert.ToDouble(objTemp);
                }

                objTemp = dbReader[FLD_ATTRANSX_CR];

                if (IsValidObj(objTemp))
                {
                    CR = Convert.ToString(objTemp);
                }

                objTemp = dbReader[FLD_ATTRANSX_TAG];

                if (IsValidObj(objTemp))
                {
                    Tag = Convert.ToString(objTemp);
                }

                blnResult = true;
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so callers see only the false result.
                Upgrader.Instance.Log( LogMode.Error, "[AccountTransferTransExDAO::ReadDbValues] " + ex.Message );
            }

            return blnResult;
        }
        #endregion Events
    }
}
