/*
 * Writes one IncomeSources row into the target database from an IncomeSourcesExDAO read from the
 * source. CopyFromEx copies the plain values and swaps the account and budget names for new IDs
 * looked up in Upgrader.Instance.Mappings, so it depends on those maps having entries for the
 * names. PrepareInsertSQL then builds the INSERT, and SetID records the new row's ID.
 */
using System;
using System.Data.OleDb;
using ADOX;

using JalroLin;

namespace JalroLin.Data.DAO
{
    public class IncomeSourcesDAO : DAO
    {
        #region Data Members

        private const string TABLE_IS = "IncomeSources";

        private const string FLD_IS_ID = "IncomeSourceID";
        private const string FLD_IS_NAME = "IncomeSourceName";
        private const string FLD_IS_DESC = "Description";
        private const string FLD_IS_AMT = "Amount";
        private const string FLD_IS_ACCID = "AccountID";
        private const string FLD_IS_BUDGID = "BudgetID";
        private const string FLD_IS_BASIS = "Basis";
        private const string FLD_IS_SCHEDULED = "Scheduled";
        private const string FLD_IS_ALLOC_TYPE = "AllocationType";

        #endregion
        /// <summary>
        /// The parameterless constructor is private, so every instance is built from another DAO
        /// passed to the base.
        /// </summary>
        private IncomeSourcesDAO() : base() {}
        public IncomeSourcesDAO( DAO daox ) : base( daox ) {}

        #region Properties
        public long IncomeSourceID { get; set; }
        public string IncomeSourceName { get; set; }
        public string Description { get; set; }
        public double Amount { get; set; }
        public long AccountID { get; set; }
        public long BudgetID { get; set; }
        public int Basis { get; set; }
        public bool Scheduled { get; set; }
        public int AllocationType { get; set; }
        #endregion
        #region DAO Methods

        protected override void Reset()
        {
            this.IncomeSourceName = null;
            this.Description = null;
            this.Amount = 0.00;
            this.AccountID = 0;
            this.BudgetID = 0;
            this.Basis = 0;
            this.Scheduled = false;
            this.AllocationType = 0;
        }

        /// <summary>
        /// If dao is not an IncomeSourcesExDAO, daoX is null and the first property access throws.
        /// The catch logs this and returns false.
        /// </summary>
        protected override bool CopyFromEx( DAO dao )
        {
            bool bRet = false;
            IncomeSourcesExDAO daoX = null;

            try
            {
                daoX = dao as IncomeSourcesExDAO;
                this.IncomeSourceID = 0;
                this.IncomeSourceName = daoX.IncomeSourceName;
                this.Description = daoX.Description;
                this.Amount = daoX.Amount;

                // A null AccountName skips the lookup and leaves AccountID unchanged, which is 0
                // after Reset. Otherwise the mapped value goes through Convert.ToInt64, so an
                // AccountName mapped to 12 gives AccountID 12. BudgetName works the same way.
                if( null != daoX.AccountName )
                    this.AccountID = Convert.ToInt64( Upgrader.Instance.Mappings.AccountsMaps[daoX.AccountName] );

                if( null != daoX.BudgetName )
                    this.BudgetID = Convert.ToInt64( Upgrader.Instance.Mappings.BudgetMaps[daoX.BudgetName] );

                // Basis and AllocationType are widened here from the source's byte to int.
                this.Basis = daoX.Basis;
                this.Scheduled = daoX.Scheduled;
                this.AllocationType = daoX.AllocationType;
                bRet = true;
            }
            catch( Exception exc ) 
            {
                Upgrader.Instance.Log( LogMode.Error, "[IncomeSourcesDAO::CopyFromEx] " + exc.Message );
            }

            return bRet;
        }

        protected override void PrepareInsertSQL(ref String strSQL)
        {
            try
            {
                // BudgetID is written only when it is above 0. With BudgetID 0, both the column
                // list and the values skip it, so the two lists stay aligned and the database
                // supplies the column's value. With BudgetID 5, "BudgetID, " and "5, " are added
                // at the same position. Scheduled is written as DAO.DB_TRUE or 0.
                strSQL = "INSERT INTO " + TABLE_IS + "( "
                    + FLD_IS_NAME + ", "
                    + FLD_IS_DESC + ", "
                    + FLD_IS_AMT + ", "
                    + FLD_IS_ACCID + ", "
                    + (0 < this.BudgetID ? FLD_IS_BUDGID + ", " : "" )
                    + FLD_IS_BASIS + ", "
                    + FLD_IS_SCHEDULED + ", "
                    + FLD_IS_ALLOC_TYPE
                    + " ) VALUES ( "
                    + "'" + PrepareSQLString(this.IncomeSourceName) + "', "
                    + "'" + PrepareSQLString(this.Description) + "', "
                    + PrepareSQLNumber(this.Amount) + ", "
                    + this.AccountID + ", "
                    + (0 < this.BudgetID ? this.BudgetID + ", " : "" )
                    + this.Basis + ", "
                    + PrepareSQLNumber(this.Scheduled ? DAO.DB_TRUE : 0) + ", "
                    + this.AllocationType
                    + " )";
            }
            catch( Exception exc ) 
            {
                Upgrader.Instance.Log( LogMode.Error, "[IncomeSourcesDAO::PrepareInsertSQL] " + exc.Message );
            }
        }

        /// <summary>
        /// Records the ID of the inserted row in IncomeSourceID, which CopyFromEx had set to 0.
        /// </summary>
        protected override void SetID( long lID )
        {
            this.IncomeSourceID = lID;
        }
        #endregion
    }
}
