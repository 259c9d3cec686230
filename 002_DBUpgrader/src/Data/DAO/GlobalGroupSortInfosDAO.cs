/*
 * Writes one GlobalGroupSortInfos row into the target database, using a GlobalGroupSortInfosExDAO
 * read from the source. CopyFromEx takes over the table name. PrepareSelectSQL looks for an
 * existing row with that name, and PrepareInsertSQL builds the INSERT. IsInsert hands the insert
 * decision to the base class's IsInsertEx.
 */
using System;
using System.Data.OleDb;
using ADOX;

using JalroLin;
using JalroLin.Utilities;

namespace JalroLin.Data.DAO
{
    public class GlobalGroupSortInfosDAO : DAO
    {
        #region Data Members

        private const string TABLE_GGSI = "GlobalGroupSortInfos";

        private const string FLD_GGSI_TBNAME = "TableName";

        #endregion
        /// <summary>
        /// The parameterless constructor is private, so instances can only be made through the
        /// constructor that passes another DAO to the base.
        /// </summary>
        private GlobalGroupSortInfosDAO() : base() {}
        public GlobalGroupSortInfosDAO( DAO daox ) : base( daox ) {}

        #region Properties
        public string TableName { get; set; }
        #endregion
        #region DAO Methods

        protected override void Reset()
        {
            this.TableName = null;
        }

        protected override bool CopyFromEx( DAO dao )
        {
            bool bRet = false;
            GlobalGroupSortInfosExDAO daoX = null;

            try
            {
                // If dao is not a GlobalGroupSortInfosExDAO, the as cast gives null. The next line
                // then throws NullReferenceException, which is logged and turns into a false
                // result.
                daoX = dao as GlobalGroupSortInfosExDAO;
                this.TableName = daoX.TableName;
                bRet = true;
            }
            catch( Exception exc ) 
            {
                Upgrader.Instance.Log( LogMode.Error, "[GlobalGroupSortInfosDAO::CopyFromEx] " + exc.Message );
            }

            return bRet;
        }

        protected override bool IsInsert( OleDbConnection con )
        {
            return IsInsertEx( con );
        }

        // SELECT is not used for selecting because by unique name
        protected override void PrepareSelectSQL( ref String strSQL )
        {
            strSQL = "SELECT * FROM " + TABLE_GGSI
                     + " WHERE " + FLD_GGSI_TBNAME + " = '" + PrepareSQLString( this.TableName ) + "'"
                ;
        }

        protected override void PrepareInsertSQL(ref String strSQL)
        {
            try
            {
                // Only TableName goes into the row, quoted after passing through PrepareSQLString.
                strSQL = "INSERT INTO " + TABLE_GGSI + " ( "
                     + FLD_GGSI_TBNAME
                     + " ) VALUES ( '" + PrepareSQLString( this.TableName ) + "')";
            }
            catch( Exception exc ) 
            {
                Upgrader.Instance.Log( LogMode.Error, "[GlobalGroupSortInfosDAO::PrepareInsertSQL] " + exc.Message );
            }
        }
        #endregion
    }
}
