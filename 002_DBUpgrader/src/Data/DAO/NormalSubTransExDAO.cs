/*
 * Reads one row of the source NormalSubTrans table into properties through ReadDbValues, using the
 * column names in the constants. Each row holds a sub-transaction's ID, its parent TransactionID,
 * the name of its target envelope, an amount and a tag. The transaction stays as its source ID and
 * the envelope stays as a name. Other DAOs here translate those two forms through TransactionsMaps
 * and EnvelopesMaps.
 */
using System;
using System.Data.OleDb;

namespace JalroLin.Data.DAO
{
    public class NormalSubTransExDAO : DAO
    {
        #region Constants
        /// <summary>
        /// Public, unlike the column names, so code outside this class can refer to the source
        /// table by this constant.
        /// </summary>
        public const string TABLE_NST_EX = "NormalSubTrans";
        private const string FLS_NSTX_ID = "SubTransactionID";
        private const string FLD_NSTX_TRANSID = "TransactionID";
        private const string FLD_NSTX_TENAME = "TargetEnvelopeName";
        private const string FLD_NSTX_AMT = "Amount";
        private const string FLD_NSTX_TAG = "Tag";
        #endregion Constants

        #region Properties
        public long SubTransactionID
        {
            get;
            set;
        }

        public long TransactionID
        {
            get;
            set;
        }

        public string TargetEnvelopeName
        {
            get;
            set;
        }

        public double Amount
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

        #region DAO Overrides
        /// <summary>
        /// SubTransactionID is not cleared here. ReadDbValues overwrites it when the column holds a
        /// value that IsValidObj accepts.
        /// </summary>
        protected override void Reset()
        {
            TransactionID = 0;
            TargetEnvelopeName = null;
            Amount = 0;
            Tag = null;
        }
        /// <summary>
        /// Columns are read by name in a fixed order. A value that IsValidObj rejects is skipped,
        /// so that property keeps what Reset left (0 or null). If a column name is missing, the
        /// reader indexer throws and the method returns false, with the earlier properties already
        /// set.
        /// </summary>
        protected override bool ReadDbValues(OleDbDataReader dbReader)
        {
            bool bSuccess = false;

            object objValue = null;

            try
            {
                #region SubTransactionID
                objValue = dbReader[FLS_NSTX_ID];
                if (IsValidObj(objValue))
                {
                    this.SubTransactionID = Convert.ToInt64(objValue);
                }
                #endregion SubTransactionID

                #region TransactionID
                objValue = dbReader[FLD_NSTX_TRANSID];
                if (IsValidObj(objValue))
                {
                    this.TransactionID = Convert.ToInt64(objValue);
                }
                #endregion TransactionID

                #region TargetEnvelopeName
                objValue = dbReader[FLD_NSTX_TENAME];
                if (IsValidObj(objValue))
                {
                    // The envelope is kept by name, not by ID.
                    this.TargetEnvelopeName = Convert.ToString(objValue);
                }
                #endregion TargetEnvelopeName

                #region Amount
                objValue = dbReader[FLD_NSTX_AMT];
                if (IsValidObj(objValue))
                {
                    // Converted to double, the type the Amount properties in this namespace use.
                    this.Amount = Convert.ToDouble(objValue);
                }
                #endregion Amount

                #region Tag
                objValue = dbReader[FLD_NSTX_TAG];
                if (IsValidObj(objValue))
                {
                    this.Tag = Convert.ToString(objValue);
                }
                #endregion Tag

                bSuccess = true;
            }
            catch (Exception ex)
            {
                // Logged, not rethrown. The false return is the only signal the caller gets.
                Upgrader.Instance.Log(LogMode.Error, "[NormalSubTransExDAO:CopyFromEx] " + ex.Message);
            }

            return bSuccess;
        }
        #endregion DAO Overrides
    }
}
