/*
 * Holds one Budgets row from the source database. ReadDbValues copies the budget name and
 * allocation type from the reader's current row, and Reset clears both.
 */
using System;
using System.Data.OleDb;
using ADOX;

namespace JalroLin.Data.DAO
{
    public class BudgetsExDAO : DAO
    {
        #region Data Members

        public const string TABLE_BUDGET_EX = "Budgets";

        private const string FLD_BUDGX_NAME = "BudgetName";
        private const string FLD_BUDGX_ALLOC_TYPE = "AllocationType";

        #endregion
        #region Properties
        public string BudgetName { get; set; }
        public byte AllocationType { get; set; }
        #endregion
        #region DAO Methods

        protected override void Reset()
        {
            this.AllocationType = 0;
            this.BudgetName = null;
        }

        protected override bool ReadDbValues( OleDbDataReader dbReader )
        {
            bool bRet = false;
            Object objVal = null;

            try
            {
                objVal = dbReader[FLD_BUDGX_NAME];
                if( IsValidObj( objVal ) ) this.BudgetName = Convert.ToString( objVal );
                objVal = dbReader[FLD_BUDGX_ALLOC_TYPE];
                // AllocationType is a byte, so Convert.ToByte throws OverflowException for a
                // stored value above 255 or below 0. The catch logs it, and the method returns
                // false with BudgetName already set.
                if( IsValidObj( objVal ) ) this.AllocationType = Convert.ToByte( objVal );

                bRet = true;
            }
            catch( Exception exc )
            {
                Upgrader.Instance.Log( LogMode.Error, "[BudgetsExDAO::ReadDbValues] " + exc.Message );
            }

            return bRet;
        }
        #endregion
    }
}
