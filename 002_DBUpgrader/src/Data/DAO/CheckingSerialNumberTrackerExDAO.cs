/*
 * Reads one row of the source CheckingSerialNumberTracker table into properties through
 * ReadDbValues, using the column names held in the constants. The account and envelope are kept by
 * name, the form that CheckingSerialNumberTrackerDAO.CopyFromEx later turns into new IDs.
 */
using System;
using System.Data.OleDb;

namespace JalroLin.Data.DAO
{
    public class CheckingSerialNumberTrackerExDAO : DAO
    {
        #region Constants
        /// <summary>
        /// Public, unlike the column names, so code outside this class can refer to the source
        /// table by this constant.
        /// </summary>
        public const string TABLE_CSNT_EX = "CheckingSerialNumberTracker";
        private const string FLD_CSNTX_ID = "TrackID";
        private const string FLD_CSNTX_ACTNAME = "AccountName";
        private const string FLD_CSNTX_ENVNAME = "EnvelopeName";
        private const string FLD_CSNTX_NEXT_NUM = "NextSerialNumber";
        #endregion Constants

        #region Properties
        public long TrackID
        {
            get;
            set;
        }

        public string AccountName
        {
            get;
            set;
        }

        public string EnvelopeName
        {
            get;
            set;
        }

        public double NextSerialNumber
        {
            get;
            set;
        }
        #endregion Properties

        #region DAO Overrides
        /// <summary>
        /// TrackID is not cleared here. ReadDbValues overwrites it whenever the column holds a
        /// value that IsValidObj accepts.
        /// </summary>
        protected override void Reset()
        {
            AccountName = null;
            EnvelopeName = null;
            NextSerialNumber = 0;
        }

        /// <summary>
        /// Columns are read by name in a fixed order. A value that IsValidObj rejects is skipped,
        /// and that property keeps what it already held. If a column name is missing, the
        /// OleDbDataReader indexer throws; the catch then logs the error and returns false, with
        /// the properties read before it already set.
        /// </summary>
        protected override bool ReadDbValues(OleDbDataReader dbReader)
        {
            bool bSuccess = false;

            object objValue = null;

            try
            {
                #region TrackID
                objValue = dbReader[FLD_CSNTX_ID];
                if (IsValidObj(objValue))
                {
                    this.TrackID = Convert.ToInt64(objValue);
                }
                #endregion TrackID

                #region AccountName
                objValue = dbReader[FLD_CSNTX_ACTNAME];
                if (IsValidObj(objValue))
                {
                    this.AccountName = Convert.ToString(objValue);
                }
                #endregion AccountName

                #region EnvelopeName
                objValue = dbReader[FLD_CSNTX_ENVNAME];
                if (IsValidObj(objValue))
                {
                    this.EnvelopeName = Convert.ToString(objValue);
                }
                #endregion EnvelopeName

                #region NextSerialNumber
                objValue = dbReader[FLD_CSNTX_NEXT_NUM];
                if (IsValidObj(objValue))
                {
                    // Converted to double, the same type the tracker DAO stores and writes.
                    this.NextSerialNumber = Convert.ToDouble(objValue);
                }
                #endregion NextSerialNumber

                bSuccess = true;
            }
            catch (Exception ex)
            {
                Upgrader.Instance.Log(LogMode.Error, "[CheckingSerialNumberTrackerExDAO::ReadDbValues] " + ex.Message);
            }

            return bSuccess;
        }
        #endregion DAO Overrides        
    }
}
