/*
 * Moves one GlobalGroupSortSubInfos row from the source database to the target. CopyFromEx copies
 * the fields from a GlobalGroupSortSubInfosExDAO and renames old MemorizedTrans field names. After
 * that, the TableName and FieldName pair acts as the row key: PrepareSelectSQL uses it to find an
 * existing row, and PrepareUpdateSQL uses it in its WHERE clause. ReadDbValues reads only the row
 * ID, PrepareInsertSQL writes a new row without an ID, and SetID records an ID it is given.
 */
using System;
using System.Data.OleDb;
using ADOX;

using JalroLin;

namespace JalroLin.Data.DAO
{
    public class GlobalGroupSortSubInfosDAO : DAO
    {
        #region Data Members

        public const string TABLE_GGSSUBI = "GlobalGroupSortSubInfos";

        private const string FLD_GGSSI_ID = "GroupSortSubInfoID";
        private const string FLD_GGSSI_TBNAME = "TableName";
        private const string FLD_GGSSI_FLDNAME = "FieldName";
        private const string FLD_GGSSI_FLDORDER = "FieldOrder";
        private const string FLD_GGSSI_OPTYPE = "OperateType";
        private const string FLD_GGSSI_OPMODE = "OperateMode";

        /// <summary>
        /// CopyFromEx uses these values. In rows for TBLV_GGSSI_MEMTRANS, a field equal to
        /// FLDV_GGSSI_MT_ACC or FLDV_GGSSI_MT_ALLOC is rewritten to FLDV_GGSSI_MT_ENVACC.
        /// </summary>
        private const string TBLV_GGSSI_MEMTRANS = "MemorizedTrans";
        private const string FLDV_GGSSI_MT_ACC = "Account";
        private const string FLDV_GGSSI_MT_ALLOC = "Envelope/Account/Allocation";
        private const string FLDV_GGSSI_MT_ENVACC = "Envelope/Account";

        #endregion
        private GlobalGroupSortSubInfosDAO() : base() {}
        public GlobalGroupSortSubInfosDAO( DAO daox ) : base( daox ) {}

        #region Properties
        /// <summary>
        /// CopyFromEx sets this to 0, and ReadDbValues or SetID fill it from the target database.
        /// Reset does not touch it.
        /// </summary>
        public long GroupSortSubInfoID { get; set; }
        public string TableName { get; set; }
        public string FieldName { get; set; }
        public int FieldOrder { get; set; }
        public int OperateType { get; set; }
        public int OperateMode { get; set; }
        #endregion
        #region DAO Methods

        protected override void Reset()
        {
            this.TableName = null;
            this.FieldName = null;
            this.FieldOrder = 0;
            this.OperateMode = 0;
            this.OperateType = 0;
        }

        protected override bool CopyFromEx( DAO dao )
        {
            bool bRet = false;
            GlobalGroupSortSubInfosExDAO daoX = null;

            try
            {
                // A dao of another type makes the as cast return null. The property access that
                // follows then throws NullReferenceException, which is logged and gives false.
                daoX = dao as GlobalGroupSortSubInfosExDAO;
                this.GroupSortSubInfoID = 0;
                this.TableName = daoX.TableName;
                this.FieldName = daoX.FieldName;
                this.FieldOrder = daoX.FieldOrder;
                this.OperateType = daoX.OperateType;
                this.OperateMode = daoX.OperateMode;

                // The string comparisons are exact and case-sensitive. For example, TableName
                // "MemorizedTrans" with FieldName "Envelope/Account/Allocation" becomes
                // "Envelope/Account". The same field under another table is kept as read, and so
                // is "account" in lower case.
                if( TBLV_GGSSI_MEMTRANS == this.TableName )
                {
                    // the Account field has been changed to Envelope/Account in MemorizedTrans table
                    // so we need to check these fields and if they are Account - change it to Envelope/Account
                    if( FLDV_GGSSI_MT_ACC == this.FieldName || FLDV_GGSSI_MT_ALLOC == this.FieldName )
                        this.FieldName = FLDV_GGSSI_MT_ENVACC;
                }
                bRet = true;
            }
            catch( Exception exc )
            {
                Upgrader.Instance.Log( LogMode.Error, "[GlobalGroupSortSubInfosDAO::CopyFromEx] " + exc.Message );
            }

            return bRet;
        }

        /// <summary>
        /// Only the ID column is read, so after the PrepareSelectSQL lookup the other properties
        /// keep the values CopyFromEx set. A value that IsValidObj rejects leaves
        /// GroupSortSubInfoID unchanged.
        /// </summary>
        protected override bool ReadDbValues( OleDbDataReader dbReader )
        {
            bool bRet = false;
            object objVal = null;

            try
            {
                objVal = dbReader[FLD_GGSSI_ID];
                if( IsValidObj( objVal ) ) this.GroupSortSubInfoID = Convert.ToInt64( objVal );
                bRet = true;
            }
            catch( Exception exc ) 
            {
                Upgrader.Instance.Log( LogMode.Error, "[GlobalGroupSortSubInfosDAO::ReadDbValues] " + exc.Message );
            }

            return bRet;
        }

        // SELECT is not used for selecting because by unique name
        protected override void PrepareSelectSQL( ref String strSQL )
        {
            strSQL = "SELECT * FROM " + TABLE_GGSSUBI
                     + " WHERE " + FLD_GGSSI_TBNAME + " = '" + PrepareSQLString( this.TableName ) + "'"
                     + " AND " + FLD_GGSSI_FLDNAME + " = '" + PrepareSQLString( this.FieldName ) + "'"
                ;
        }

        protected override void PrepareInsertSQL(ref String strSQL)
        {
            try
            {
                // The ID column is left out of the column list. The numbers go in unquoted using
                // their default ToString: FieldOrder 2, OperateType 0 and OperateMode 1 give the
                // tail "2, 0, 1 )".
                strSQL = "INSERT INTO " + TABLE_GGSSUBI + "( "
                    + FLD_GGSSI_TBNAME + ", "
                    + FLD_GGSSI_FLDNAME + ", "
                    + FLD_GGSSI_FLDORDER + ", "
                    + FLD_GGSSI_OPTYPE + ", "
                    + FLD_GGSSI_OPMODE
                    + " ) VALUES ( "
                    + "'" + PrepareSQLString( this.TableName ) + "', "
                    + "'" + PrepareSQLString( this.FieldName ) + "', "
                    + this.FieldOrder + ", "
                    + this.OperateType + ", "
                    + this.OperateMode
                    + " )";
            }
            catch( Exception exc ) 
            {
                Upgrader.Instance.Log( LogMode.Error, "[GlobalGroupSortSubInfosDAO::PrepareInsertSQL] " + exc.Message );
            }
        }
        protected override bool PrepareUpdateSQL(ref String strSQL)
        {
            try
            {
                // Only FieldOrder, OperateType and OperateMode are set. TableName and FieldName
                // are matched in the WHERE clause, so if the key pair changed, the statement would
                // update no row.
                strSQL = "UPDATE " + TABLE_GGSSUBI + " SET "
                     + FLD_GGSSI_FLDORDER + " = " + this.FieldOrder + ", "
                     + FLD_GGSSI_OPTYPE + " = " + this.OperateType + ", "
                     + FLD_GGSSI_OPMODE + " = " + this.OperateMode
                     + " WHERE " + FLD_GGSSI_TBNAME + " = '" + PrepareSQLString( this.TableName ) + "'"
                     + " AND " + FLD_GGSSI_FLDNAME + " = '" + PrepareSQLString( this.FieldName ) + "'"
                     ;
            }
            catch( Exception exc ) 
            {
                Upgrader.Instance.Log( LogMode.Error, "[GlobalGroupSortSubInfosDAO::PrepareUpdateSQL] " + exc.Message );
            }
            return true;
        }

        /// <summary>
        /// Stores the given ID in GroupSortSubInfoID, the same property that ReadDbValues fills.
        /// </summary>
        protected override void SetID( long lID )
        {
            this.GroupSortSubInfoID = lID;
        }
        #endregion
    }
}
