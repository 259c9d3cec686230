/*
 * Builds ReportAmounts rows for the target database from ReportAmountsExDAO rows. CopyFromEx
 * resolves the report name to a ReportID through Upgrader.Instance.Mappings.ReportsMaps and copies
 * the condition type, amount and join. PrepareInsertSQL writes those four values into an INSERT
 * and needs CopyFromEx to have run first. SetID stores a key in ReportAmountID.
 */
using System;
using JalroLin;

namespace JalroLin.Data.DAO
{
    public class ReportAmountsDAO : DAO
    {
        #region Variables
        private const string TABLE_RPAMT = "ReportAmounts";
        private const string FLS_RPAMT_ID = "ReportAmountID";
        private const string FLD_RPAMT_RPID = "ReportID";
        private const string FLD_RPAMT_CTYPE = "ConditionType";
        private const string FLD_RPAMT_CAMT = "ConditionAmount";
        private const string FLD_RPAMT_CJOIN = "ConditionJoin";
        #endregion

        #region Properties
        public long ReportAmountID
        {
            get;
            set;
        }
        public long ReportID
        {
            get;
            set;
        }
        public int ConditionType
        {
            get;
            set;
        }
        public double ConditionAmount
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

        #region Constructor
        private ReportAmountsDAO()
        { }

        public ReportAmountsDAO(DAO daox) : base(daox)
        { }
        #endregion

        #region Events
        /// <summary>
        /// ReportAmountID is not cleared here.
        /// </summary>
        protected override void Reset()
        {
            ReportID= 0;
            ConditionType = 0;
            ConditionAmount = 0;
            ConditionJoin = 0;
        }

        /// <summary>
        /// dao must be a ReportAmountsExDAO; any other type makes the as-cast null, and the
        /// resulting exception is logged and gives false.
        /// </summary>
        protected override bool CopyFromEx(DAO dao)
        {
            bool blnResult = false;
            ReportAmountsExDAO dbDAOex = null;

            try
            {
                dbDAOex = dao as ReportAmountsExDAO;

                // The source row's key is not carried over.
                ReportAmountID = 0;

                // A null report name leaves ReportID unchanged; a null mapped value converts to 0.
                if (dbDAOex.ReportName != null)
                {
                    ReportID = Convert.ToInt64(Upgrader.Instance.Mappings.ReportsMaps[dbDAOex.ReportName] );
                }

                ConditionType = dbDAOex.ConditionType;
                ConditionAmount = dbDAOex.ConditionAmount;
                ConditionJoin = dbDAOex.ConditionJoin;

                blnResult = true;
            }
            catch (Exception ex)
            {
                Upgrader.Instance.Log( LogMode.Error, "[ReportAmountsDAO::CopyFromEx] " + ex.Message );
            }

            return blnResult;
        }

        protected override void PrepareInsertSQL(ref string strSQL)
        {
            try
            {
                #region SQL Statement
                // ReportID and ConditionType are concatenated as plain numbers, while
                // ConditionAmount and ConditionJoin go through PrepareSQLNumber. ReportID 12 and
                // ConditionType 2, for example, give "VALUES ( 12, 2, ...". ReportAmountID is not
                // in the column list.
                strSQL = "INSERT INTO ReportAmounts" +
                         "( ReportID, ConditionType, ConditionAmount, ConditionJoin " +
                              " ) VALUES ( " +
                              ReportID + ", " +
                              ConditionType + ", " +
                              PrepareSQLNumber(ConditionAmount) + ", " +
                              PrepareSQLNumber(ConditionJoin) +
                              " )";
                #endregion
            }
            catch (Exception ex)
            {
                // The failure is logged and strSQL keeps the value it came in with.
                Upgrader.Instance.Log( LogMode.Error, "[ReportAmountsDAO::PrepareInsertSQL] " + ex.Message );
            }
        }

        protected override void SetID(long lID)
        {
            ReportAmountID = lID;
        }
        #endregion        
    }
}
