/*
 * Holds one IncomeSources row from the source database, where the account and budget are
 * referenced by name. Reset clears the eight properties, and ReadDbValues fills them from the
 * reader's current row. IncomeSourcesDAO.CopyFromEx later turns the names into target IDs.
 */
using System;
using System.Data.OleDb;
using ADOX;

namespace JalroLin.Data.DAO
{
    public class IncomeSourcesExDAO : DAO
    {
        #region Data Members

        public const string TABLE_IS_EX = "IncomeSources";

        private const string FLD_ISX_NAME = "IncomeSourceName";
        private const string FLD_ISX_DESC = "Description";
        private const string FLD_ISX_AMT = "Amount";
        private const string FLD_ISX_ACCNAME = "AccountName";
        private const string FLD_ISX_BUDGNAME = "BudgetName";
        private const string FLD_ISX_BASIS = "Basis";
        private const string FLD_ISX_SCHEDULED = "Scheduled";
        private const string FLD_ISX_ALLOC_TYPE = "AllocationType";

        #endregion
        #region Properties
        public string IncomeSourceName { get; set; }
        public string Description { get; set; }
        public double Amount { get; set; }
        /// <summary>
        /// Stays null when the column has no value that IsValidObj accepts.
        /// IncomeSourcesDAO.CopyFromEx checks both names for null before mapping them.
        /// </summary>
        public string AccountName { get; set; }
        public string BudgetName { get; set; }
        public byte Basis { get; set; }
        public bool Scheduled { get; set; }
        public byte AllocationType { get; set; }
        #endregion
        #region DAO Methods
        protected override void Reset()
        {
            this.IncomeSourceName = null;
            this.Description = null;
            this.Amount = 0.0;
            this.AccountName = null;
            this.BudgetName = null;
            this.Basis = 0;
            this.Scheduled = false;
            this.AllocationType = 0;
        }

        /// <summary>
        /// Returns true only when every column is found and converts. Any failure is logged and
        /// gives false, and properties set before the failure keep their values.
        /// </summary>
        protected override bool ReadDbValues( OleDbDataReader dbReader )
        {
            bool bRet = false;
            Object objVal = null;

            try
            {
                objVal = dbReader[FLD_ISX_NAME];
                if( IsValidObj( objVal ) ) this.IncomeSourceName = Convert.ToString( objVal );
                objVal = dbReader[FLD_ISX_DESC];
                if( IsValidObj( objVal ) ) this.Description = Convert.ToString( objVal );
                objVal = dbReader[FLD_ISX_AMT];
                if( IsValidObj( objVal ) ) this.Amount = Convert.ToDouble( objVal );
                objVal = dbReader[FLD_ISX_ACCNAME];
                if( IsValidObj( objVal ) ) this.AccountName = Convert.ToString( objVal );
                objVal = dbReader[FLD_ISX_BUDGNAME];
                if( IsValidObj( objVal ) ) this.BudgetName = Convert.ToString( objVal );
                objVal = dbReader[FLD_ISX_BASIS];
                // Basis and AllocationType are bytes, so a stored value above 255 makes
                // Convert.ToByte throw OverflowException and ends the read with false.
                if( IsValidObj( objVal ) ) this.Basis = Convert.ToByte( objVal );
                objVal = dbReader[FLD_ISX_SCHEDULED];
                // Convert.ToBoolean maps any non-zero number to true and 0 to false.
                if( IsValidObj( objVal ) ) this.Scheduled = Convert.ToBoolean( objVal );
                objVal = dbReader[FLD_ISX_ALLOC_TYPE];
                if( IsValidObj( objVal ) ) this.AllocationType = Convert.ToByte( objVal );

                bRet = true;
            }
            catch( Exception exc ) 
            {
                Upgrader.Instance.Log( LogMode.Error, "[IncomeSourcesExDAO::ReadDbValues] " + exc.Message );
            }

            return bRet;
        }
        #endregion
    }
}
