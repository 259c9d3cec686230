/*
 * Builds ReconcileHistory rows for the target database from ReconcileHistoryExDAO rows. CopyFromEx
 * turns the account name into an AccountID through Upgrader.Instance.Mappings.AccountsMaps and
 * copies the balance, both dates and the status. PrepareInsertSQL writes these into an INSERT
 * whose column list leaves out either date when it is null. CopyFromEx must run before
 * PrepareInsertSQL, which reads the values it sets, and SetID stores a key in ReconcileID.
 */
using System;
using System.Data.OleDb;
using JalroLin;

namespace JalroLin.Data.DAO
{
    public class ReconcileHistoryDAO : DAO
    {
        #region Variables
        private const string TABLE_RH = "ReconcileHistory";
        private const string FLD_RH_RID = "ReconcileID";
        private const string FLD_RH_ACTID = "AccountID";
        private const string FLD_RH_CLBAL = "ClosingBalance";
        private const string FLD_RH_CLDATE = "ClosingDate";
        private const string FLD_RH_RDATE = "ReconcileDate";
        private const string FLD_RH_STATUS = "Status";
        #endregion

        #region Properties
        public long ReconcileID
        {
            get;
            set;
        }
        public long AccountID
        {
            get;
            set;
        }
        public double ClosingBalance
        {
            get;
            set;
        }
        /// <summary>
        /// Null means the date is absent; PrepareInsertSQL then leaves the ClosingDate column out
        /// of the statement entirely.
        /// </summary>
        public DateTime? ClosingDate
        {
            get;
            set;
        }
        public DateTime? ReconcileDate
        {
            get;
            set;
        }
        public int Status
        {
            get;
            set;
        }
        #endregion

        #region Constructor
        private ReconcileHistoryDAO()
        { }

        public ReconcileHistoryDAO(DAO daox) : base(daox)
        { }
        #endregion

        #region Events
        protected override void Reset()
        {
            ClosingDate = null;
            ReconcileDate = null;
            AccountID = 0;
            ClosingBalance = 0;
            Status = 0;
        }

        /// <summary>
        /// dao must be a ReconcileHistoryExDAO; any other type makes the as-cast null, and the
        /// resulting exception is logged and gives false.
        /// </summary>
        protected override bool CopyFromEx(DAO dao)
        {
            bool blnResult = false;
            ReconcileHistoryExDAO dbDAOex = null;

            try
            {
                dbDAOex = dao as ReconcileHistoryExDAO;

                // The source row's key is not carried over.
                ReconcileID = 0;

                // A null account name leaves AccountID unchanged; a null mapped value converts to
                // 0.
                if (dbDAOex.AccountName != null)
                {
                    AccountID = Convert.ToInt64(Upgrader.Instance.Mappings.AccountsMaps[dbDAOex.AccountName] );
                }

                ClosingBalance = dbDAOex.ClosingBalance;
                ClosingDate = dbDAOex.ClosingDate;
                ReconcileDate = dbDAOex.ReconcileDate;
                Status = dbDAOex.Status;

                blnResult = true;
            }
            catch (Exception ex)
            {
                Upgrader.Instance.Log( LogMode.Error, "[ReconcileHistoryDAO::CopyFromEx] " + ex.Message );
            }

            return blnResult;
        }

        protected override void PrepareInsertSQL(ref string strSQL)
        {
            try
            {
                #region Statement
                // The column list and the value list drop the same optional parts, so they stay
                // aligned. With ClosingDate set and ReconcileDate null, the statement reads "(
                // AccountID, ClosingBalance, ClosingDate, Status ) VALUES ( 4, <balance>,
                // '<date>', 1 )". Each optional part ends in ", " and Status always comes last, so
                // no comma is left dangling.
                strSQL = "INSERT INTO ReconcileHistory" +
                              "( AccountID, ClosingBalance, " +
                              (ClosingDate == null ? "" : "ClosingDate, ") +
                              (ReconcileDate == null ? "" : "ReconcileDate, ") +
                              "Status " +
                           ") VALUES ( " +
                           AccountID + ", " +
                           PrepareSQLNumber(ClosingBalance) + ", " +
                           (ClosingDate == null ? "" : "'" + PrepareSQLDate(ClosingDate) + "', ") +
                           (ReconcileDate == null ? "" : "'" + PrepareSQLDate(ReconcileDate) + "', ") +
                           Status +
                           " )";
                #endregion
            }
            catch (Exception ex)
            {
                // The failure is logged and strSQL keeps the value it came in with.
                Upgrader.Instance.Log( LogMode.Error, "[ReconcileHistoryDAO::PrepareInsertSQL] " + ex.Message );
            }
        }

        protected override void SetID(long lID)
        {
            ReconcileID = lID;
        }
        #endregion
    }
}
