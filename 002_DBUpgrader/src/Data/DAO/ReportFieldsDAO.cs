/*
 * Holds one report column layout for the ReportFields table and moves it from a ReportFieldsExDAO
 * into the database. CopyFromEx copies the layout values and swaps the source's report name for a
 * report ID from Upgrader.Instance.Mappings.ReportsMaps. PrepareInsertSQL adds a row,
 * PrepareUpdateSQL rewrites the display settings of an existing row, and PrepareSelectSQL lists
 * every field of the current ReportID. ReadDbValues reads back only ReportFieldID, so the other
 * members come from CopyFromEx or the caller, and ReportID must be set before the select or update
 * strings are built.
 */
using System;
using System.Data.OleDb;

namespace JalroLin.Data.DAO {
    public class ReportFieldsDAO : DAO {
        #region Constructor
        /// <summary>
        /// The parameterless constructor is private, so instances are built from another DAO.
        /// </summary>
        private ReportFieldsDAO() { }

        public ReportFieldsDAO(DAO daox) : base(daox) { }
        #endregion

        #region TableName
        /// <summary>
        /// Public, unlike the other table constants here, and the same table name that
        /// ReportFieldsExDAO reads from.
        /// </summary>
        public const string TABLE_RFLD = "ReportFields";
        #endregion

        #region Fields
        private const string FLD_RFLD_ID       = "ReportFieldID";
        private const string FLD_RFLD_RPID     = "ReportID";
        private const string FLD_RFLD_TBNAME   = "TableName";
        private const string FLD_RFLD_FLDNAME  = "FieldName";
        private const string FLD_RFLD_DISPNAME = "FieldDisplayName";
        private const string FLD_RFLD_FLDWDTH  = "FieldWidth";
        private const string FLD_RFLD_FLDSEL   = "FieldSelected";
        private const string FLD_RFLD_FLDORDR  = "FieldOrder";
        private const string FLD_RFLD_FLDALGN  = "FieldAlign";
        private const string FLD_RFLD_FLDMUST  = "FieldMust";
        #endregion

        #region Members
        public long ReportFieldID { get; set; }
        public long ReportID { get; set; }
        public string TableName { get; set; }
        public string FieldName { get; set; }
        public string FieldDisplayName { get; set; }
        public float FieldWidth { get; set; }
        public bool FieldSelected { get; set; }
        public int FieldOrder { get; set; }
        public int FieldAlign { get; set; }
        public bool FieldMust { get; set; }
        #endregion

        #region Methods
        protected override void Reset()
        {
            ReportID = 0;
            TableName = null;
            FieldName = null;
            FieldDisplayName = null;
            FieldWidth = 0;
            FieldOrder = 0;
            FieldAlign = 0;
            FieldSelected = false;
            FieldMust = false;
        }

        protected override bool CopyFromEx(DAO dao)
        {
            bool bResult = false;
            ReportFieldsExDAO reportFieldsDAOx = null;

            try
            {
                reportFieldsDAOx = dao as ReportFieldsExDAO;

                // Cleared so that an ID from an earlier copy does not remain. A real ID arrives
                // later through ReadDbValues or SetID.
                ReportFieldID = 0;
                // A null report name skips the lookup and leaves ReportID at its current value, 0
                // after Reset.
                if (reportFieldsDAOx.ReportName != null)
                    ReportID = Convert.ToInt64(Upgrader.Instance.Mappings.ReportsMaps[reportFieldsDAOx.ReportName]);
                // The remaining members are copied one to one, with no conversion.
                TableName = reportFieldsDAOx.TableName;
                FieldName = reportFieldsDAOx.FieldName;
                FieldDisplayName = reportFieldsDAOx.FieldDisplayName;
                FieldWidth = reportFieldsDAOx.FieldWidth;
                FieldSelected = reportFieldsDAOx.FieldSelected;
                FieldOrder = reportFieldsDAOx.FieldOrder;
                FieldAlign = reportFieldsDAOx.FieldAlign;
                FieldMust = reportFieldsDAOx.FieldMust;

                bResult = true;
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[ReportFieldsDAO::CopyFromEx] " + e.Message);
            }
            return bResult;
        }

        protected override bool ReadDbValues(OleDbDataReader dbReader)
        {
            bool bResult = false;
            object obj = null;

            try
            {
                // read possible null fields
                obj = dbReader[FLD_RFLD_ID];
                // Only the ID column is read, so reading a row leaves the layout members already
                // held unchanged.
                if (IsValidObj(obj))
                    ReportFieldID = Convert.ToInt64(obj);
                bResult = true;
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[ReportFieldsDAO::ReadDbValues] " + e.Message);
            }
            return bResult;
        }

        protected override void PrepareSelectSQL(ref string strSQL)
        {
            // ReportID is appended as a bare number, so ReportID 7 gives SELECT * FROM
            // ReportFields WHERE ReportID = 7.
            strSQL = "SELECT * FROM " + TABLE_RFLD + " WHERE " + FLD_RFLD_RPID + " = " + ReportID;
        }

        protected override void PrepareInsertSQL(ref string strSQL)
        {
            try
            {
                // ReportFieldID is left out of the column list. Strings go inside quotes through
                // PrepareSQLString and FieldWidth goes through PrepareSQLNumber. Each bool becomes
                // DAO.DB_TRUE when true and 0 when false before going through PrepareSQLNumber,
                // while FieldOrder and FieldAlign are appended as plain ints.
                strSQL = "INSERT INTO " + TABLE_RFLD +
                        " ( " + FLD_RFLD_RPID + ", " +
                                FLD_RFLD_TBNAME + ", " +
                                FLD_RFLD_FLDNAME + ", " +
                                FLD_RFLD_DISPNAME + ", " +
                                FLD_RFLD_FLDWDTH + ", " +
                                FLD_RFLD_FLDSEL + ", " +
                                FLD_RFLD_FLDORDR + ", " +
                                FLD_RFLD_FLDALGN + ", " +
                                FLD_RFLD_FLDMUST + " ) " +
                        "VALUES ( " +
                            ReportID + ", '" +
                            PrepareSQLString(TableName) + "', '" +
                            PrepareSQLString(FieldName) + "', '" +
                            PrepareSQLString(FieldDisplayName) + "', " +
                            PrepareSQLNumber(FieldWidth) + ", " +
                            PrepareSQLNumber((FieldSelected == true) ? DAO.DB_TRUE : 0) + ", " +
                            FieldOrder + ", " +
                            FieldAlign + ", " +
                            PrepareSQLNumber((FieldMust == true) ? DAO.DB_TRUE : 0) + " )";
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[ReportFieldsDAO::PrepareInsertSQL] " + e.Message);
            }
        }

        /// <summary>
        /// Rewrites only width, display name, selected, order, align and must. The row is found by
        /// ReportID, TableName and FieldName together, so those three cannot be changed through
        /// this statement.
        /// </summary>
        protected override bool PrepareUpdateSQL(ref string strSQL)
        {
            try
            {
                // For ReportID 7 the WHERE clause reads ReportID = 7 AND TableName = '…' AND
                // FieldName = '…', with each string passed through PrepareSQLString. If no row
                // matches, the statement changes nothing.
                strSQL = "UPDATE " + TABLE_RFLD +
                        " SET " + FLD_RFLD_FLDWDTH + " = " + PrepareSQLNumber(FieldWidth) +
                            ", " + FLD_RFLD_DISPNAME + " = '" + PrepareSQLString(FieldDisplayName) + "'" +
                            ", " + FLD_RFLD_FLDSEL + " = " + PrepareSQLNumber((FieldSelected == true) ? DAO.DB_TRUE : 0) +
                            ", " + FLD_RFLD_FLDORDR + " = " + FieldOrder +
                            ", " + FLD_RFLD_FLDALGN + " = " + FieldAlign +
                            ", " + FLD_RFLD_FLDMUST + " = " + PrepareSQLNumber((FieldMust == true) ? DAO.DB_TRUE : 0) +
                        " WHERE " + FLD_RFLD_RPID + " = " + ReportID +
                        " AND " + FLD_RFLD_TBNAME + " = '" + PrepareSQLString(TableName) + "'" +
                        " AND " + FLD_RFLD_FLDNAME + " = '" + PrepareSQLString(FieldName) + "'"; ;

            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[ReportFieldsDAO::PrepareUpdateSQL] " + e.Message);
            }
            return true;
        }

        protected override void SetID(long lID)
        {
            // Stores the ID passed in, the column that neither the INSERT nor the UPDATE sets.
            ReportFieldID = lID;
        }

        #endregion
    }
}
