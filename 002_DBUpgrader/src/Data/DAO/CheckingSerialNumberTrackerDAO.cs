/*
 * Builds one CheckingSerialNumberTracker row from a source-side tracker record. CopyFromEx reads a
 * CheckingSerialNumberTrackerExDAO, turns its account and envelope names into new IDs through
 * Upgrader.Instance.Mappings, and copies the next serial number. PrepareInsertSQL then writes a
 * literal INSERT in which each ID appears only when it is greater than 0. SetID stores the row's
 * key afterwards.
 */
using System;

namespace JalroLin.Data.DAO
{
    public class CheckingSerialNumberTrackerDAO : DAO
    {
        #region Constants
        private const string TABLE_CSNT = "CheckingSerialNumberTracker";
        private const string FLD_CSNT_ID = "TrackID";
        private const string FLD_CSNTX_ACTID = "AccountID";
        private const string FLD_CSNTX_ENVID = "EnvelopeID";
        private const string FLD_CSNTX_NEXT_NUM = "NextSerialNumber";
        #endregion Constants

        #region Construction
        /// <summary>
        /// Private, so instances can only be made through the constructor that takes a DAO.
        /// </summary>
        private CheckingSerialNumberTrackerDAO()
        { }

        public CheckingSerialNumberTrackerDAO(DAO daox) : 
            base(daox)
        {}

        #endregion

        #region Properties
        public long TrackID
        {
            get;
            set;
        }

        public long AccountID
        {
            get;
            set;
        }

        public long EnvelopeID
        {
            get;
            set;
        }

        /// <summary>
        /// A double, the same type the source reader produces, and written through
        /// PrepareSQLNumber.
        /// </summary>
        public double NextSerialNumber
        {
            get;
            set;
        }
        #endregion Properties

        #region DAO Implementations
        /// <summary>
        /// TrackID is not reset here. CopyFromEx zeroes it and SetID sets it.
        /// </summary>
        protected override void Reset()
        {
            AccountID = 0;
            EnvelopeID = 0;
            NextSerialNumber = 0;
        }

        protected override bool CopyFromEx( DAO dao )
        {
            bool bSuccess = false;

            CheckingSerialNumberTrackerExDAO cExDAO = null;

            try
            {
                // For any other DAO type the cast gives null. The next member read throws, and the
                // catch logs the error and returns false.
                cExDAO = dao as CheckingSerialNumberTrackerExDAO;

                #region TrackID
                this.TrackID = 0;
                #endregion TrackID

                #region AccountName
                {
                    // A null name means no lookup. AccountID then keeps its value (0 after Reset),
                    // which makes PrepareInsertSQL leave the AccountID column out.
                    if (cExDAO.AccountName != null )
                    {
                        this.AccountID = Convert.ToInt64(Upgrader.Instance.Mappings.AccountsMaps[cExDAO.AccountName]);
                    }
                }
                #endregion AccountName

                #region EnvelopeName
                {
                    // Envelope names are looked up in EnvelopesMaps, not AccountsMaps. A null name
                    // is handled the same way as for the account.
                    if (cExDAO.EnvelopeName != null)
                    {
                        this.EnvelopeID = Convert.ToInt64(Upgrader.Instance.Mappings.EnvelopesMaps[cExDAO.EnvelopeName]);
                    }
                }
                #endregion EnvelopeName

                #region
                this.NextSerialNumber = cExDAO.NextSerialNumber;
                #endregion

                bSuccess = true;
            }
            catch (Exception ex)
            {
                Upgrader.Instance.Log(LogMode.Error, "[CheckingSerialNumberTrackerDAO::CopyFromEx] " + ex.Message);
            }

            return bSuccess;
        }

        protected override void PrepareInsertSQL(ref string strSQL)
        {
            try
            {
                // An ID of 0 or less drops both the column name and its value, which keeps the two
                // lists aligned. For example, AccountID 0 and EnvelopeID 7 give "INSERT INTO
                // CheckingSerialNumberTracker( EnvelopeID, NextSerialNumber ) VALUES ( 7, "
                // followed by PrepareSQLNumber(NextSerialNumber) and ") ".
                strSQL = "INSERT INTO CheckingSerialNumberTracker( "
                + (0 < this.AccountID ? "AccountID, " : "")
                + (0 < this.EnvelopeID ? "EnvelopeID, " : "")
                + "NextSerialNumber ) VALUES ( "
                + (0 < this.AccountID ? "" + this.AccountID + ", " : "")
                + (0 < this.EnvelopeID ? "" + this.EnvelopeID + ", " : "")
                + PrepareSQLNumber(this.NextSerialNumber)
                + ") ";
            }
            catch (Exception ex)
            {
                // On an exception strSQL keeps the value the caller passed in.
                Upgrader.Instance.Log(LogMode.Error, "[CheckingSerialNumberTrackerDAO::PrepareInsertSQL] " + ex.Message);
            }
        }

        protected override void SetID(long lID)
        {
            this.TrackID = lID;
        }
        #endregion DAO Implementations
    }
}
