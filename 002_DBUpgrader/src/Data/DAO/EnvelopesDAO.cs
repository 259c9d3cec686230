/*
 * Moves envelopes into the target database. CopyFromEx copies an EnvelopesExDAO's fields and
 * resolves the parent's name to an ID through Upgrader.Instance.Mappings.EnvelopesMaps.
 * PrepareInsertSQL, PrepareSelectSQL and PrepareUpdateSQL build SQL, and the select and update
 * find rows by EnvelopeName. ReadDbValues reads back only the two ID columns, and SetID stores a
 * key in EnvelopeID. UpdateParentID writes ParentEnvelopeID for one row, matched by EnvelopeID, in
 * its own transaction, as a statement separate from the insert and update.
 */
using System;
using System.Data.OleDb;
using JalroLin;

namespace JalroLin.Data.DAO
{
    public class EnvelopesDAO : DAO
    {
        #region Variables
        public const string TABLE_ENVELOPES = "Envelopes";
        public const string FLD_ENV_ID = "EnvelopeID";
        private const string FLD_ENV_NAME = "EnvelopeName";
        private const string FLD_ENV_DESC = "Description";
        private const string FLD_ENV_PID = "ParentEnvelopeID";
        private const string FLD_ENV_TAX = "TaxRelated";
        private const string FLD_ENV_DISP = "Display";
        private const string FLD_ENV_CURRBAL = "CurrentBalance";
        #endregion

        #region Properties
        public long EnvelopeID
        {
            get;
            set;
        }
        public string EnvelopeName
        {
            get;
            set;
        }
        public string Description
        {
            get;
            set;
        }
        public long ParentEnvelopeID
        {
            get;
            set;
        }
        public bool TaxRelated
        {
            get;
            set;
        }
        public bool Display
        {
            get;
            set;
        }
        public double CurrentBalance
        {
            get;
            set;
        }
        #endregion

        #region Constructor
        private EnvelopesDAO()
        { }

        public EnvelopesDAO(DAO daox) : base(daox)
        { }
        #endregion

        #region Events
        /// <summary>
        /// EnvelopeID is not cleared here.
        /// </summary>
        protected override void Reset()
        {
            ParentEnvelopeID = 0;
            CurrentBalance = 0;
            EnvelopeName = null;
            Description = null;
            TaxRelated = false;
            Display = false;
        }

        /// <summary>
        /// dao must be an EnvelopesExDAO; any other type makes the as-cast null, and the resulting
        /// exception is logged and gives false.
        /// </summary>
        protected override bool CopyFromEx(DAO dao)
        {
            bool blnResult = false;
            EnvelopesExDAO dbDAOex = null;

            try
            {
                dbDAOex = dao as EnvelopesExDAO;

                // EnvelopeID starts at 0, so the source row's own key is not carried over.
                EnvelopeID = 0;
                EnvelopeName = dbDAOex.EnvelopeName;
                Description = dbDAOex.Description;

                // A null parent name leaves ParentEnvelopeID unchanged; otherwise the mapped value
                // is converted, and a null mapped value gives 0.
                if (dbDAOex.ParentEnvelopeName != null)
                {
                    ParentEnvelopeID = Convert.ToInt64(Upgrader.Instance.Mappings.EnvelopesMaps[dbDAOex.ParentEnvelopeName]);
                }

                TaxRelated = dbDAOex.TaxRelated;
                Display = dbDAOex.Display;
                CurrentBalance = dbDAOex.CurrentBalance;

                blnResult = true;
            }
            catch (Exception ex)
            {
                Upgrader.Instance.Log( LogMode.Error, "[EnvelopesDAO::CopyFromEx] " + ex.Message );
            }

            return blnResult;
        }

        /// <summary>
        /// Only EnvelopeID and ParentEnvelopeID are read. The name, description, flags and balance
        /// keep the values the object already holds, so a row read this way adds its IDs to them.
        /// </summary>
        protected override bool ReadDbValues(OleDbDataReader dbReader)
        {
            bool blnResult = false;

            try
            {
                if (IsValidObj(dbReader[FLD_ENV_ID]))
                {
                    EnvelopeID = Convert.ToInt64(dbReader[FLD_ENV_ID]);
                }

                if (IsValidObj(dbReader[FLD_ENV_PID]))
                {
                    ParentEnvelopeID = Convert.ToInt64(dbReader[FLD_ENV_PID]);
                }

                blnResult = true;
            }
            catch (Exception ex)
            {
                Upgrader.Instance.Log( LogMode.Error, "[EnvelopesDAO::ReadDbValues] " + ex.Message );
            }

            return blnResult;
        }

        protected override void PrepareInsertSQL(ref string strSQL)
        {
            try
            {
                #region Statement
                // TaxRelated and Display become DAO.DB_TRUE or 0 before formatting, and the
                // strings are quoted after PrepareSQLString. A tax-related envelope that is not
                // displayed gives DB_TRUE and then 0 in those two places. EnvelopeID is not in the
                // column list.
                strSQL = "INSERT INTO Envelopes" +
                             "( EnvelopeName, Description, ParentEnvelopeID, TaxRelated, Display, CurrentBalance " +
                              " ) VALUES ( " +
                              "'" + PrepareSQLString(EnvelopeName) + "', " +
                              "'" + PrepareSQLString(Description) + "', " +
                              ParentEnvelopeID + ", " +
                              PrepareSQLNumber(TaxRelated ? DAO.DB_TRUE : 0) + ", " +
                              PrepareSQLNumber(Display ? DAO.DB_TRUE : 0) + ", " +
                              PrepareSQLNumber(CurrentBalance) +
                              " )";
                #endregion
            }
            catch (Exception ex)
            {
                Upgrader.Instance.Log( LogMode.Error, "[EnvelopesDAO::PrepareInsertSQL] " + ex.Message );
            }
        }

        /// <summary>
        /// The envelope is found by name, not by ID, so every row whose EnvelopeName is equal
        /// matches.
        /// </summary>
        protected override void PrepareSelectSQL(ref string strSQL)
        {
            strSQL = "SELECT * FROM Envelopes" +
                     " WHERE EnvelopeName = '" + PrepareSQLString(EnvelopeName) + "'";
        }

        /// <summary>
        /// Every path returns true. If building the statement throws, the exception is logged and
        /// strSQL keeps the value it came in with.
        /// </summary>
        protected override bool PrepareUpdateSQL(ref string strSQL)
        {
            try
            {
                #region Statement
                // ParentEnvelopeID is not part of this update; only UpdateParentID changes it.
                strSQL = "UPDATE Envelopes SET " +
                            "Description = '" + PrepareSQLString(Description) + "', " +
                            "TaxRelated = " + PrepareSQLNumber(TaxRelated ? DAO.DB_TRUE : 0) + ", " +
                            "Display = " + PrepareSQLNumber(Display ? DAO.DB_TRUE : 0) + ", " +
                            "CurrentBalance = " + PrepareSQLNumber(CurrentBalance) +
                            " WHERE EnvelopeName = " + "'" + PrepareSQLString(EnvelopeName) + "'";
                #endregion
            }
            catch (Exception ex)
            {
                Upgrader.Instance.Log( LogMode.Error, "[EnvelopesDAO::PrepareUpdateSQL] " + ex.Message );
            }

            return true;
        }

        protected override void SetID(long lID)
        {
            EnvelopeID = lID;
        }

        /// <summary>
        /// The connection must be open with no transaction pending, since this method begins its
        /// own. EnvelopeID and ParentEnvelopeID must already hold target-database IDs. The result
        /// is true unless an exception was caught.
        /// </summary>
        public bool UpdateParentID(OleDbConnection dbConnection)
        {
            bool blnResult = true;
            OleDbCommand dbCommand = null;
            OleDbTransaction dbTransaction = null;
            string strSQL = null;

            try
            {
                #region Statement
                strSQL = "UPDATE Envelopes SET " +
                         "ParentEnvelopeID = " + ParentEnvelopeID +
                         " WHERE EnvelopeID = " + EnvelopeID;
                #endregion

                dbCommand = dbConnection.CreateCommand();
                // OleDb refuses to run a command on a connection with a pending transaction unless
                // the command's Transaction is set, so it is set before ExecuteSQL.
                dbTransaction = dbConnection.BeginTransaction();
                dbCommand.Transaction = dbTransaction;
                dbCommand.CommandText = strSQL;
                ExecuteSQL(dbCommand);

                if (dbTransaction != null)
                {
                    dbTransaction.Commit();
                }
            }
            catch (Exception ex)
            {
                blnResult = false;

                // Errors from Rollback are swallowed, so the message logged is the one from the
                // first failure.
                try
                {
                    if (dbTransaction != null)
                    {
                        dbTransaction.Rollback();
                    }
                }
                catch {}
               
                Upgrader.Instance.Log( LogMode.Error, "[EnvelopesDAO::UpdateParentID] " + ex.Message );
            }

            return blnResult;
        }
        #endregion        
    }
}
