/*
 * Holds one AccountTypes row from the source database: Reset clears AccountType, and ReadDbValues
 * fills it from the reader's current row.
 */
using System;
using System.Data.OleDb;
using ADOX;

namespace JalroLin.Data.DAO
{
    public class AccountTypesExDAO : DAO
    {
        #region Data Members

        public const string TABLE_ACTTYPES_EX = "AccountTypes";

        private const string FLD_ACTTYPEX_TYPE = "AccountType";

        #endregion
        #region Properties
        public string AccountType { get; set; }
        #endregion
        #region DAO Methods

        protected override void Reset()
        {
            this.AccountType = null;
        }

        protected override bool ReadDbValues( OleDbDataReader dbReader )
        {
            bool bRet = false;
            Object objVal = null;

            try
            {
                // Looking up a column name the reader lacks throws IndexOutOfRangeException; the
                // catch logs it and the method returns false. A value that IsValidObj rejects
                // leaves AccountType unchanged.
                objVal = dbReader[FLD_ACTTYPEX_TYPE];
                if( IsValidObj( objVal ) ) this.AccountType = Convert.ToString( objVal );
                bRet = true;
            }
            catch( Exception exc )
            {
                Upgrader.Instance.Log( LogMode.Error, "[AccountTypesExDAO::ReadDbValues] " + exc.Message );
            }

            return bRet;
        }
        #endregion
    }
}
