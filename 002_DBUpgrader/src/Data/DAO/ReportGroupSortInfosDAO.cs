/*
 * Moves report grouping and sorting settings into the target ReportGroupSortInfos table from
 * ReportGroupSortInfosExDAO source objects. CopyFromEx, run by the base constructor, copies the
 * field settings and turns the source ReportName into a target ReportID through the upgrader's
 * ReportsMaps. The class supplies both an INSERT and an UPDATE. PrepareSelectSQL and ReadDbValues
 * serve IsInsertEx, which checks whether the report already has a row, and PrepareUpdateSQL
 * rewrites the row matched by report, table and field name.
 */
using System;
using System.Data.OleDb;

namespace JalroLin.Data.DAO
{
    /*
     * This DAO is used for replacing data for ReportGroupSortInfos table
     */
    public class ReportGroupSortInfosDAO : DAO
    {
        #region Constants
        /// <summary>
        /// Public so that callers can use it as the table name in the static DAO helpers.
        /// </summary>
        public const string TABLE_RGSI = "ReportGroupSortInfos";
        private const string FLD_RGSI_ID = "ReportGroupSortID";
        private const string FLD_RGSI_REPID = "ReportID";
        private const string FLD_RGSI_TBNAME = "TableName";
        private const string FLD_RGSI_FLDNAME = "FieldName";
        private const string FLD_RGSI_DISPNAME = "FieldDisplayName";
        private const string FLD_RGSI_ORDR_INDX = "FieldOrderIndex";
        private const string FLD_RGSI_ORDR_MODE = "FieldOrderMode";
        private const string FLD_RGSI_OPR_TYP = "FieldOperatType";
        #endregion

        #region Constructors
        /// <summary>
        /// Private, so objects are only made from a source DAO.
        /// </summary>
        private ReportGroupSortInfosDAO()
        {
        }

        public ReportGroupSortInfosDAO(DAO daox)
            :
            base(daox)
        {
        }
        #endregion

        #region Properties
        public long ReportGroupSortID
        {
            get;
            set;
        }

        public long ReportID
        {
            get;
            set;
        }

        public string TableName
        {
            get;
            set;
        }

        public string FieldName
        {
            get;
            set;
        }

        public string FieldDisplayName
        {
            get;
            set;
        }

        public int FieldOrderIndex
        {
            get;
            set;
        }

        public int FieldOrderMode
        {
            get;
            set;
        }

        public int FieldOperatType
        {
            get;
            set;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Resets every data field but keeps ReportGroupSortID.
        /// </summary>
        protected override void Reset()
        {
            ReportID = 0;
            TableName = null;
            FieldName = null;
            FieldDisplayName = null;
            FieldOperatType = 0;
            FieldOrderIndex = 0;
            FieldOrderMode = 0;
        }

        protected override bool CopyFromEx(DAO dao)
        {
            bool bRes = false;

            ReportGroupSortInfosExDAO repGroupTrxExDAO = null;

            try
            {
                repGroupTrxExDAO = dao as ReportGroupSortInfosExDAO;

                ReportGroupSortID = 0;
                // A null ReportName leaves ReportID at 0, and 0 is then written as the report ID.
                if (repGroupTrxExDAO.ReportName != null)
                {
                    // The report name is the lookup key, and the map's value is converted to the
                    // target report's ID.
                    ReportID = Convert.ToInt64(Upgrader.Instance.Mappings.ReportsMaps[repGroupTrxExDAO.ReportName]);
                }
                TableName = repGroupTrxExDAO.TableName;
                FieldName = repGroupTrxExDAO.FieldName;
                FieldDisplayName = repGroupTrxExDAO.FieldDisplayName;
                FieldOrderIndex = repGroupTrxExDAO.FieldOrderIndex;
                FieldOrderMode = repGroupTrxExDAO.FieldOrderMode;
                FieldOperatType = repGroupTrxExDAO.FieldOperatType;

                bRes = true;
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[ReportGroupSortInfosDAO::CopyFromEx] " + e.Message);
            }

            return bRes;
        }

        /// <summary>
        /// Only the key column is read. When IsInsertEx loads an existing row, the copied settings
        /// in this object are kept for the update, and only the ID comes from the database.
        /// </summary>
        protected override bool ReadDbValues(OleDbDataReader dbReader)
        {
            bool bRes = false;

            object o = null;

            try
            {
                o = dbReader[FLD_RGSI_ID];
                if (true == IsValidObj(o))
                {
                    ReportGroupSortID = Convert.ToInt64(o);
                }

                bRes = true;
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[ReportGroupSortInfosDAO::ReadDbValues] " + e.Message);
            }

            return bRes;
        }

        protected override void PrepareSelectSQL(ref string strSQL)
        {
            // Matches on ReportID alone, so any row of the same report makes IsInsertEx find an
            // existing row, whatever its table and field are.
            strSQL = "SELECT * FROM ReportGroupSortInfos WHERE ReportID = " + this.ReportID;
        }

        protected override void PrepareInsertSQL(ref string strSQL)
        {
            try
            {
                // All seven data columns are written. Text values go through PrepareSQLString and
                // the numbers use their default string form; for example ReportID 4 with TableName
                // T begins the values as "( 4, 'T', ".
                strSQL = "INSERT INTO ReportGroupSortInfos ( " + FLD_RGSI_REPID + ", " + FLD_RGSI_TBNAME + ", " + FLD_RGSI_FLDNAME
                    + ", " + FLD_RGSI_DISPNAME + ", " + FLD_RGSI_ORDR_INDX + ", " + FLD_RGSI_ORDR_MODE + ", " + FLD_RGSI_OPR_TYP
                    + " ) VALUES ( " + ReportID + ", '" + PrepareSQLString(TableName) + "', '" + PrepareSQLString(FieldName)
                    + "', '" + PrepareSQLString(FieldDisplayName) + "', " + FieldOrderIndex + ", " + FieldOrderMode + ", "
                    + FieldOperatType + " )";
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[ReportGroupSortInfosDAO::CopyFromEx] " + e.Message);
            }
        }

        protected override bool PrepareUpdateSQL(ref string strSQL)
        {
            try
            {
                // Only the display name and the three order and operation values change. ReportID,
                // TableName and FieldName select the row, so an update never moves a setting to
                // another report or field.
                strSQL = "UPDATE ReportGroupSortInfos SET "
                    + FLD_RGSI_DISPNAME + " = '" + PrepareSQLString(FieldDisplayName)
                    + "', " + FLD_RGSI_ORDR_INDX + " = " + FieldOrderIndex + ", "
                    + FLD_RGSI_ORDR_MODE + " = " + FieldOrderMode + ", "
                    + FLD_RGSI_OPR_TYP + " = " + FieldOperatType
                    + " WHERE " + FLD_RGSI_REPID + " = " + ReportID + " AND "
                    + FLD_RGSI_TBNAME + " = '" + PrepareSQLString(TableName) + "' AND "
                    + FLD_RGSI_FLDNAME + " = '" + PrepareSQLString(FieldName) + "'";
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[ReportGroupSortInfosDAO::PrepareUpdateSQL] " + e.Message);
            }

            // Always true, so Insert runs the statement whenever IsInsert chose an update.
            return true;
        }

        protected override void SetID(long lID)
        {
            ReportGroupSortID = lID;
        }
        #endregion
    }
}
