/*
 * Reads rows of the source GlobalGroupSortSubInfos table into objects, one per row, usually
 * through DAO.GetAllRows with TABLE_GGSSUBI_EX. ReadDbValues fetches six columns by name and
 * converts them. A null or DBNull column leaves its property at the default, and a failed row is
 * rejected. Nothing here writes to a database.
 */
using System;
using System.Data.OleDb;

namespace JalroLin.Data.DAO
{
    /*
     * This DAO is used for retrieving data from GlobalGroupSortSubInfos table
     */
    public class GlobalGroupSortSubInfosExDAO : DAO
    {
        #region Constants
        /// <summary>
        /// Public so that callers can pass it as the table name to GetAllRows.
        /// </summary>
        public const string TABLE_GGSSUBI_EX = "GlobalGroupSortSubInfos";
        private const string FLD_GGSSIX_ID = "GroupSortSubInfoID";
        private const string FLD_GGSSIX_TBNAME = "TableName";
        private const string FLD_GGSSIX_FLDNAME = "FieldName";
        private const string FLD_GGSSIX_FLDORDER = "FieldOrder";
        private const string FLD_GGSSIX_OPTYPE = "OperateType";
        private const string FLD_GGSSIX_OPMODE = "OperateMode";
        #endregion

        #region Properties
        public long GroupSortSubInfoID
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

        public int FieldOrder
        {
            get;
            set;
        }

        public int OperateType
        {
            get;
            set;
        }

        public int OperateMode
        {
            get;
            set;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// GroupSortSubInfoID is left as it is; only the data fields go back to their defaults.
        /// </summary>
        protected override void Reset()
        {
            TableName = null;
            FieldName = null;
            FieldOrder = 0;
            OperateMode = 0;
            OperateType = 0;
        }

        /// <summary>
        /// Columns are read in order, so an error part way through leaves the earlier properties
        /// set. The catch logs it and returns false, and GetAllRows then drops the row.
        /// </summary>
        protected override bool ReadDbValues(OleDbDataReader dbReader)
        {
            bool bRes = false;

            object o = null;

            try
            {
                // If the column is missing from the result, the reader's indexer throws and the
                // whole row is rejected.
                o = dbReader[FLD_GGSSIX_ID];
                if(true == IsValidObj(o))
                {
                    GroupSortSubInfoID = Convert.ToInt64(o);
                }
                o = dbReader[FLD_GGSSIX_TBNAME];
                if (true == IsValidObj(o))
                {
                    TableName = Convert.ToString(o);
                }
                o = dbReader[FLD_GGSSIX_FLDNAME];
                if (true == IsValidObj(o))
                {
                    FieldName = Convert.ToString(o);
                }
                o = dbReader[FLD_GGSSIX_FLDORDER];
                if (true == IsValidObj(o))
                {
                    // FieldOrder, OperateType and OperateMode go through Convert.ToInt32, so a
                    // stored value outside the int range throws and rejects the row.
                    FieldOrder = Convert.ToInt32(o);
                }
                o = dbReader[FLD_GGSSIX_OPTYPE];
                if (true == IsValidObj(o))
                {
                    OperateType = Convert.ToInt32(o);
                }
                o = dbReader[FLD_GGSSIX_OPMODE];
                if (true == IsValidObj(o))
                {
                    OperateMode = Convert.ToInt32(o);
                }

                bRes = true;
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[GlobalGroupSortSubInfosExDAO::ReadDbValues] " + e.Message);
            }

            return bRes;
        }
        #endregion    
    }
}
