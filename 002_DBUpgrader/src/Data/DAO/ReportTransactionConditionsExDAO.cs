/*
 * Reads rows of the source ReportTransactionConditions table into objects, one per row, normally
 * through DAO.GetAllRows with TABLE_RPTC_EX. ReadDbValues converts five named columns. A null or
 * DBNull column leaves its property unchanged, and any failure rejects the row. The class only
 * reads and builds no insert or update SQL.
 */
using System;
using System.Data.OleDb;

namespace JalroLin.Data.DAO
{
    /*
     * This DAO is specified for retrieving info from ReportTransactionConditions
     */
    public class ReportTransactionConditionsExDAO : DAO
    {
        #region Constants
        /// <summary>
        /// Public so that callers can use it as the table name in GetAllRows.
        /// </summary>
        public const string TABLE_RPTC_EX = "ReportTransactionConditions";
        private const string FLD_RPTCX_ID = "ReportTransactionConditionID";
        private const string FLD_RPTCX_NAME = "ReportName";
        private const string FLD_RPTCX_FLDNAME = "ConditionFieldName";
        private const string FLD_RPTCX_FLDVAL = "ConditionFieldValue";
        private const string FLD_RPTCX_JOIN = "ConditionJoin";
        #endregion

        #region Properties
        public long ReportTransactionConditionID
        {
            get;
            set;
        }

        public string ReportName
        {
            get;
            set;
        }

        public string ConditionFieldName
        {
            get;
            set;
        }

        public string ConditionFieldValue
        {
            get;
            set;
        }

        public int ConditionJoin
        {
            get;
            set;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Resets the condition fields but not ReportTransactionConditionID.
        /// </summary>
        protected override void Reset()
        {
            ReportName = null;
            ConditionFieldName = null;
            ConditionFieldValue = null;
            ConditionJoin = 0;
        }

        /// <summary>
        /// A missing column, or a value Convert cannot handle, throws into the catch. The catch
        /// logs it and returns false, so GetAllRows skips the row.
        /// </summary>
        protected override bool ReadDbValues(OleDbDataReader dbReader)
        {
            bool bRes = false;

            object o = null;

            try
            {
                o = dbReader[FLD_RPTCX_ID];
                if (true == IsValidObj(o))
                {
                    this.ReportTransactionConditionID = Convert.ToInt64(o);
                }
                o = dbReader[FLD_RPTCX_NAME];
                if (true == IsValidObj(o))
                {
                    this.ReportName = Convert.ToString(o);
                }
                o = dbReader[FLD_RPTCX_FLDNAME];
                if (true == IsValidObj(o))
                {
                    this.ConditionFieldName = Convert.ToString(o);
                }
                o = dbReader[FLD_RPTCX_FLDVAL];
                if (true == IsValidObj(o))
                {
                    this.ConditionFieldValue = Convert.ToString(o);
                }
                o = dbReader[FLD_RPTCX_JOIN];
                if (true == IsValidObj(o))
                {
                    // ConditionJoin is converted to int, so a stored value outside the int range
                    // rejects the whole row.
                    this.ConditionJoin = Convert.ToInt32(o);
                }

                bRes = true;
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[ReportTransactionConditionsExDAO::ReadDbValues] " + e.Message);
            }

            return bRes;
        }
        #endregion        
    }
}
