/*
 * Holds one GlobalGroupSortInfos row from the source database. ReadDbValues copies its TableName
 * column, which GlobalGroupSortInfosDAO.CopyFromEx later carries over to the target.
 */
using System;
using System.Data.OleDb;
using ADOX;

namespace JalroLin.Data.DAO
{
    public class GlobalGroupSortInfosExDAO : DAO
    {
        #region Data Members

        public const string TABLE_GGSI_EX = "GlobalGroupSortInfos";

        private const string FLD_GGSIX_TBNAME = "TableName";

        #endregion
        #region Properties
        public string TableName { get; set; }
        #endregion
        #region DAO Methods

        protected override void Reset()
        {
            this.TableName = null;
        }

        protected override bool ReadDbValues( OleDbDataReader dbReader )
        {
            bool bRet = false;
            Object objVal = null;

            try
            {
                // A missing TableName column throws from the reader indexer and is logged, so the
                // method returns false. A value that IsValidObj rejects leaves TableName
                // unchanged.
                objVal = dbReader[FLD_GGSIX_TBNAME];
                if( IsValidObj( objVal ) ) this.TableName = Convert.ToString( objVal );
                bRet = true;
            }
            catch( Exception exc )
            {
                Upgrader.Instance.Log( LogMode.Error, "[GlobalGroupSortInfosExDAO::ReadDbValues] " + exc.Message );
            }

            return bRet;
        }
        #endregion
    }
}
