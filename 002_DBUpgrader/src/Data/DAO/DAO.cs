/*
 * Base class for row objects that carry records from a source database into a target one over
 * OleDb. Subclasses fill in hooks: ReadDbValues loads a row from a reader, CopyFromEx copies a
 * source object during construction, and the Prepare*SQL methods build statement text. Insert asks
 * IsInsert whether to add or update and runs the statement in its own transaction; for an insert
 * it reads the new key with RetrieveID and hands it to SetID before committing. Static helpers
 * read whole tables into typed lists and delete rows or drop tables, and most errors are logged
 * rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Globalization;

using JalroLin.Utilities;


namespace JalroLin.Data.DAO
{
    public class DAO : DisposableObj
    {
        #region Constants

        /// <summary>
        /// Gives the last identity value generated on the connection, so it must run on the same
        /// connection right after the INSERT.
        /// </summary>
        public const string SQL_SEL_ID = "SELECT @@IDENTITY";
        /// <summary>
        /// Boolean columns are written as -1 for true and 0 for false; for example Scheduled = true
        /// becomes the literal -1 in the reminder INSERT.
        /// </summary>
        public const int DB_TRUE = -1;

        #endregion

        #region Constructors

        public DAO()
        {
        }

        /// <summary>
        /// CopyFromEx is virtual, so the subclass override runs here, before the subclass
        /// constructor body. Its bool result is ignored, so a failed copy just leaves whatever was
        /// set before the failure.
        /// </summary>
        public DAO(DAO daox)
        {
            CopyFromEx(daox);
        }

        #endregion

        #region DB Access Functions

        /// <summary>
        /// The default accepts every row without reading it. GetAllRows and IsInsertEx call this,
        /// and a false return makes GetAllRows skip the row.
        /// </summary>
        protected virtual bool ReadDbValues(OleDbDataReader dbReader)
        {
            return true;
        }

        protected virtual bool CopyFromEx(DAO dao)
        {
            return true;
        }

        protected virtual void PrepareInsertSQL(ref string strSQL)
        {
        }

        /// <summary>
        /// The return value tells Insert whether to run an update. The default false makes Insert
        /// touch nothing while still reporting success.
        /// </summary>
        protected virtual bool PrepareUpdateSQL(ref string strSQL)
        {
            return false;
        }

        protected virtual void PrepareDeleteSQL(ref string strSQL)
        {
        }

        /// <summary>
        /// Logs and rethrows so that Insert's catch rolls back the transaction. PrepareParameters
        /// gets the command first so a subclass can add parameters.
        /// </summary>
        protected virtual void ExecuteSQL(OleDbCommand dbCommand)
        {
            try
            {
                this.PrepareParameters(ref dbCommand);

                dbCommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[DAO::ExecuteSQL] " + e.Message);
                throw;
            }
        }

        /// <summary>
        /// Runs on the same command after ExecuteSQL, so it uses the same connection and the same
        /// open transaction. On failure it logs and returns 0, and that 0 is still passed to SetID.
        /// </summary>
        protected virtual long RetrieveID(OleDbCommand dbCommand)
        {
            long lID = 0;

            try
            {
                dbCommand.CommandText = SQL_SEL_ID;
                lID = Convert.ToInt64(dbCommand.ExecuteScalar());
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[DAO::RetreiveKey] " + e.Message);
            }

            return lID;
        }

        /// <summary>
        /// Receives the key from RetrieveID after an insert; the default ignores it.
        /// </summary>
        protected virtual void SetID(long lID)
        {
        }

        protected virtual void PrepareParameters(ref OleDbCommand dbCommand)
        {
        }

        protected virtual void PrepareSelectSQL(ref string strSQL)
        {
        }

        /// <summary>
        /// The default always chooses insert. A subclass can return IsInsertEx here to switch to an
        /// update when a matching row already exists.
        /// </summary>
        protected virtual bool IsInsert(OleDbConnection con)
        {
            return true;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// This also handles updates. It returns false only when an exception escapes; a skipped
        /// update or a failed key lookup still returns true.
        /// </summary>
        public virtual bool Insert(OleDbConnection dbConnection)
        {
            bool bRes = true;
            bool bInsert = true;
            bool bUpdate = true;

            OleDbCommand dbCommand = null;
            OleDbTransaction dbTransaction = null;

            string strSQL = null;

            try
            {
                // Runs before the transaction is opened, and IsInsertEx has already closed its
                // reader, so the connection is free for the command created below.
                bInsert = this.IsInsert(dbConnection);

                if (bInsert == true)
                {
                    this.PrepareInsertSQL(ref strSQL);
                }
                else
                {
                    bUpdate = this.PrepareUpdateSQL(ref strSQL);
                }

                // bUpdate stays true on the insert path, so this only stops an update whose
                // PrepareUpdateSQL returned false.
                if (true == bUpdate)
                {
                    dbCommand = dbConnection.CreateCommand();
                    dbTransaction = dbConnection.BeginTransaction();

                    dbCommand.Transaction = dbTransaction;
                    dbCommand.CommandText = strSQL;

                    this.ExecuteSQL(dbCommand);

                    if (bInsert == true)
                    {
                        // Reusing dbCommand swaps its text for SELECT @@IDENTITY, so the key is
                        // read inside the same transaction before the commit.
                        SetID(this.RetrieveID(dbCommand));
                    }

                    if (dbTransaction != null)
                    {
                        dbTransaction.Commit();
                    }
                }
            }
            catch (Exception e)
            {
                bRes = false;
                // Rollback errors are swallowed so that the original error is still logged and
                // false is returned.
                try
                {
                    if (dbTransaction != null)
                    {
                        dbTransaction.Rollback();
                    }
                }
                catch { }

                Upgrader.Instance.Log(LogMode.Error, "[DAO::Insert] " + e.Message);
            }

            return bRes;
        }

        #endregion

        #region Generic Methods

        /// <summary>
        /// Reads from the upgrader's source connection with no filter.
        /// </summary>
        public static List<static_type> GetAllRows<static_type>(string tblName) where static_type : DAO, new()
        {
            return GetAllRows<static_type>(tblName, null, Upgrader.Instance.SourceConnection);
        }

        public static List<static_type> GetAllRows<static_type>(string tblName, string condition) where static_type : DAO, new()
        {
            return GetAllRows<static_type>(tblName, condition, Upgrader.Instance.SourceConnection);
        }

        /// <summary>
        /// connection is a string handed to DbHelper, which supplies the connection this method
        /// closes in finally. The result is null, not an empty list, when no row is accepted or the
        /// query fails. static_type needs a public parameterless constructor, so DAOs whose
        /// parameterless constructor is private cannot be read this way.
        /// </summary>
        public static List<static_type> GetAllRows<static_type>(string tblName, string condition, string connection) where static_type : DAO, new()
        {
            List<static_type> lstDaos = null;

            OleDbConnection con = null;
            OleDbDataReader reader = null;
            OleDbCommand cmd = null;

            string strSQL = null;
            bool bAdd = false;

            try
            {
                DbHelper.SetConnection(connection);

                con = DbHelper.GetConnection();

                // condition is appended straight after the table name, so it must bring its own
                // leading space and WHERE. For example " WHERE ReportID = 3" gives "SELECT * FROM
                // ReportGroupSortInfos WHERE ReportID = 3".
                strSQL = "SELECT * FROM " + tblName + ((condition != null) ? condition : "");
                cmd = new System.Data.OleDb.OleDbCommand(strSQL, con);
                reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    // Each row gets a fresh object, so values never carry over from an earlier
                    // row.
                    static_type dao = new static_type();

                    bAdd = dao.ReadDbValues(reader);

                    if (true == bAdd)
                    {
                        // The list is created on the first accepted row, which is why an empty
                        // result comes back as null.
                        if (null == lstDaos)
                        {
                            lstDaos = new List<static_type>();
                        }

                        lstDaos.Add(dao);
                    }
                }
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[DAO::GetAllRows] " + e.Message);
            }
            finally
            {
                // Runs after both success and failure, and closes the reader before the
                // connection.
                if (reader != null)
                {
                    reader.Close();
                    reader = null;
                }

                if (con != null)
                {
                    con.Close();
                    con = null;
                }
            }

            return lstDaos;
        }

        #endregion

        #region Additional Members

        /// <summary>
        /// This function does not drop table, it only delete the rows in the given table
        /// </summary>
        /// <param name="tbName">Table name</param>
        /// <param name="dbConnection">Database connection</param>
        public static void Delete(string tbName, OleDbConnection dbConnection)
        {
            DAO.Delete(tbName, dbConnection, null);
        }

        /// <summary>
        /// This function does not drop table, it only delete the rows in the given table
        /// </summary>
        /// <param name="tbName">Table name</param>
        /// <param name="dbConnection">.Net database connection</param>
        /// <param name="condition">SQL expression, for filtering</param>
        public static void Delete(string tbName, OleDbConnection dbConnection, string condition)
        {
            DAO.DeleteORDrop(tbName, dbConnection, condition, false);
        }

        /// <summary>
        /// This function does drop whole table
        /// </summary>
        /// <param name="tbName">Table name</param>
        /// <param name="dbConnection">.Net database connection</param>
        public static void DropTable(string tbName, OleDbConnection dbConnection)
        {
            DAO.DeleteORDrop(tbName, dbConnection, null, true);
        }

        /// <summary>
        /// True only for a value that is neither null nor DBNull. The ReadDbValues overrides use it
        /// so that an empty column leaves the property unchanged.
        /// </summary>
        public bool IsValidObj(object o)
        {
            bool bIsValid = false;

            bIsValid = ((null != o) && (false == DBNull.Value.Equals(o)));

            return bIsValid;
        }

        #endregion

        #region Helpers

        /*
         * Perform DELETE or DROP operation against a table in the given database
         */
        protected static void DeleteORDrop(string tbName, OleDbConnection dbConnection, string condition, bool drop)
        {
            OleDbCommand dbCommand = null;
            OleDbTransaction dbTransaction = null;

            string strSQL = null;

            try
            {
                // Unlike GetAllRows, WHERE is added here. Condition "ReportID = 3" gives "DELETE *
                // FROM T WHERE ReportID = 3", a null condition empties the whole table, and drop
                // ignores condition.
                strSQL = drop ? "DROP TABLE " + tbName : "DELETE * FROM " + tbName + ((condition != null) ? " WHERE " + condition : "");

                dbCommand = dbConnection.CreateCommand();
                dbTransaction = dbConnection.BeginTransaction();

                dbCommand.Transaction = dbTransaction;
                dbCommand.CommandText = strSQL;

                dbCommand.ExecuteNonQuery();

                if (dbTransaction != null)
                {
                    dbTransaction.Commit();
                }
            }
            catch (Exception e)
            {
                // The error is logged and not rethrown, so callers cannot tell whether the delete
                // or drop took place.
                if (dbTransaction != null)
                {
                    dbTransaction.Rollback();
                }

                Upgrader.Instance.Log(LogMode.Error, "[DAO::DeleteORDrop] " + e.Message);
            }
        }

        /// <summary>
        /// Runs the subclass's PrepareSelectSQL on con. If at least one row comes back, the first
        /// row is loaded through ReadDbValues, so the existing key becomes known, and false means
        /// update. No row, or any error, gives true, which means insert.
        /// </summary>
        protected bool IsInsertEx(OleDbConnection con)
        {
            bool bInsert = true;

            OleDbDataReader reader = null;
            OleDbCommand cmd = null;

            string strSQL = null;

            try
            {
                PrepareSelectSQL(ref strSQL);

                cmd = new OleDbCommand(strSQL, con);
                reader = cmd.ExecuteReader();

                if (reader.Read() == true)
                {
                    ReadDbValues(reader);

                    bInsert = false;
                }
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[DAO::IsInsertEx] " + e.Message);
            }
            finally
            {
                // Only the reader is closed; the connection belongs to the caller and stays open
                // for Insert.
                if (reader != null)
                {
                    reader.Close();
                    reader = null;
                }
            }

            return bInsert;
        }

        /// <summary>
        /// Doubles each single quote so the text can sit inside a quoted SQL literal; for example
        /// it's becomes it''s. Null becomes an empty string, so a null property is stored as '' and
        /// not NULL, and callers add the surrounding quotes.
        /// </summary>
        protected string PrepareSQLString(string text)
        {
            string sqlString = "";

            if (text != null)
            {
                sqlString = text.Replace("'", "''");
            }

            return sqlString;
        }

        // numbers and dates go into the SQL text the same way under every culture
        protected string PrepareSQLNumber(IFormattable number)
        {
            return number.ToString(null, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// date.Value throws for an empty Nullable, so callers pass a date only after checking
        /// HasValue.
        /// </summary>
        protected string PrepareSQLDate(DateTime? date)
        {
            return date.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
