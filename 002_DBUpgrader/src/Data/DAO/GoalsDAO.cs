/*
 * Builds one Goals row from a source-side goal record. CopyFromEx reads a GoalsExDAO, translates
 * its account and envelope names into new IDs through Upgrader.Instance.Mappings, and copies the
 * name, amount, target date and the two type bytes as they are. PrepareInsertSQL writes a literal
 * INSERT with three optional columns: AccountID and EnvelopeID appear only when they are above 0,
 * and TargetDate only when it has a value. SetID stores the key of the row afterwards.
 */
using System;

namespace JalroLin.Data.DAO
{
    public class GoalsDAO : DAO
    {
        #region Constants
        private const string TABLE_GOALS = "Goals";
        private const string FLD_GL_ID = "GoalID";
        private const string FLD_GL_NAME = "GoalName";
        private const string FLD_GL_ACTID = "AccountID";
        private const string FLD_GL_ENVID = "EnvelopeID";
        private const string FLD_GL_AMT = "Amount";
        private const string FLD_GL_TRGDATE = "TargetDate";
        private const string FLD_GL_INTERTYPE = "IntervalType";
        private const string FLD_GL_FRCASTTYPE = "ForecastType";
        #endregion Constants

        #region Construction
        /// <summary>
        /// Private, so instances can only be made through the constructor that takes a DAO.
        /// </summary>
        private GoalsDAO() : base()
        { }

        public GoalsDAO(DAO daox) : 
            base(daox)
        {}

        #endregion

        #region Properties
        /// <summary>
        /// Key of the new row. CopyFromEx zeroes it, and only SetID sets it.
        /// </summary>
        public long GoalID
        {
            get;
            set;
        }

        public string GoalName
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

        public double Amount
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so a goal without a date leaves the TargetDate column out of the INSERT.
        /// </summary>
        public DateTime? TargetDate
        {
            get;
            set;
        }

        /// <summary>
        /// Copied from the source without mapping and written unquoted as a number; the same holds
        /// for ForecastType.
        /// </summary>
        public byte IntervalType
        {
            get;
            set;
        }

        public byte ForecastType
        {
            get;
            set;
        }
        #endregion Properties

        #region DAO Implementations
        /// <summary>
        /// GoalID is left alone, because CopyFromEx zeroes it and SetID overwrites it.
        /// </summary>
        protected override void Reset()
        {
            this.TargetDate = null;
            this.GoalName = null;
            this.AccountID = 0;
            this.EnvelopeID = 0;
            this.Amount = 0;
            this.IntervalType = 0;
            this.ForecastType = 0;
        }

        protected override bool CopyFromEx( DAO dao )
        {
            bool bSuccess = false;

            GoalsExDAO gExDAO = null;

            try
            {
                // For any other DAO type the cast gives null. The next member read throws, and the
                // catch logs the error and returns false.
                gExDAO = dao as GoalsExDAO;

                #region GoalID
                this.GoalID = 0;
                #endregion GoalID

                #region GoalName
                this.GoalName = gExDAO.GoalName;
                #endregion GoalName

                #region AccountName
                {
                    // A null account name skips the lookup and leaves AccountID at 0 after Reset,
                    // which drops the column from the INSERT.
                    if (gExDAO.AccountName != null)
                    {
                        this.AccountID = Convert.ToInt64(Upgrader.Instance.Mappings.AccountsMaps[gExDAO.AccountName]);
                    }
                }
                #endregion AccountName

                #region EnvelopeName
                {
                    // Envelope names are looked up in EnvelopesMaps. A null name leaves EnvelopeID
                    // at 0 in the same way.
                    if (gExDAO.EnvelopeName != null)
                    {
                        this.EnvelopeID = Convert.ToInt64(Upgrader.Instance.Mappings.EnvelopesMaps[gExDAO.EnvelopeName]);
                    }
                }
                #endregion EnvelopeName

                #region Amount
                this.Amount = gExDAO.Amount;
                #endregion Amount

                #region TargetDate
                this.TargetDate = gExDAO.TargetDate;
                #endregion TargetDate

                #region IntervalType
                this.IntervalType = gExDAO.IntervalType;
                #endregion IntervalType

                #region ForecastType
                this.ForecastType = gExDAO.ForecastType;
                #endregion ForecastType

                bSuccess = true;
            }
            catch (Exception ex)
            {
                // Logged, not rethrown. Fields set before the failure keep their values while the
                // method returns false.
                Upgrader.Instance.Log(LogMode.Error, "[GoalsDAO::CopyFromEx] " + ex.Message);
            }

            return bSuccess;
        }

        protected override void PrepareInsertSQL(ref string strSQL)
        {
            try
            {
                // Each optional part adds its column name and its value together, so the lists
                // stay aligned. For example, AccountID 5, EnvelopeID 0, no target date,
                // IntervalType 1 and ForecastType 2 give columns "GoalName, AccountID, Amount,
                // IntervalType, ForecastType". The values are the quoted name, then "5, ", then
                // the Amount through PrepareSQLNumber, then "1, 2 )".
                strSQL = "INSERT INTO Goals( GoalName, "
                    + (0 < this.AccountID ? "AccountID, " : "")
                    + (0 < this.EnvelopeID ? "EnvelopeID, " : "")
                    + "Amount, "
                    + (this.TargetDate.HasValue ? "TargetDate, " : "")
                    + "IntervalType, ForecastType ) VALUES ( '"
                    + this.PrepareSQLString(this.GoalName) + "', " 
                    + (0 < this.AccountID ? "" + this.AccountID + ", " : "")
                    + (0 < this.EnvelopeID ? "" + this.EnvelopeID + ", " : "")
                    + PrepareSQLNumber(this.Amount) + ", "
                    + (this.TargetDate.HasValue ? "'" + PrepareSQLDate(this.TargetDate) + "', " : "")
                    + this.IntervalType + ", " 
                    + this.ForecastType + " )";
            }
            catch (Exception ex)
            {
                // On an exception strSQL keeps the value the caller passed in.
                Upgrader.Instance.Log(LogMode.Error, "[GoalsDAO::PrepareInsertSQL] " + ex.Message);
            }
        }

        /// <summary>
        /// Stores the ID it is given as GoalID, the column the INSERT leaves out.
        /// </summary>
        protected override void SetID(long lID)
        {
            this.GoalID = lID;
        }
        #endregion DAO Implementations
    }
}
