/*
 * Writes one MacroTransactionRelation row into the target database from a
 * MacroTransactionRelationExDAO read from the source. CopyFromEx translates the main and related
 * transaction IDs through Upgrader.Instance.Mappings.TransactionsMaps and copies the type and
 * step. PrepareInsertSQL builds the INSERT, and SetID records the new relation's ID.
 */
using System;
using System.Data.OleDb;
using ADOX;

namespace JalroLin.Data.DAO
{
    public class MacroTransactionRelationDAO : DAO
    {
        #region Data Members

        private const string TABLE_MTR = "MacroTransactionRelation";

        private const string FLD_MTR_ID = "MacroTransactionID";
        private const string FLD_MTR_MAINID = "MainTransactionID";
        private const string FLD_MTR_RTID = "RelatedTransactionID";
        private const string FLD_MTR_TTYP = "TransactionType";
        private const string FLD_MTR_TSTP = "TransactionStep";

        #endregion
        private MacroTransactionRelationDAO() : base() {}
        /// <summary>
        /// The parameterless constructor is private, so instances are built only from another DAO
        /// handed to the base.
        /// </summary>
        public MacroTransactionRelationDAO( DAO daox ) : base( daox ) {}

        #region Properties
        public long MacroTransactionID { get; set; }
        public long MainTransactionID { get; set; }
        public long RelatedTransactionID { get; set; }
        public int TransactionType { get; set; }
        public int TransactionStep { get; set; }
        #endregion
        #region DAO Methods

        protected override void Reset()
        {
            this.MainTransactionID = 0;
            this.RelatedTransactionID = 0;
            this.TransactionType = 0;
            this.TransactionStep = 0;
        }

        protected override bool CopyFromEx( DAO dao )
        {
            bool bRet = false;
            MacroTransactionRelationExDAO daoX = null;

            try
            {
                daoX = dao as MacroTransactionRelationExDAO;
                this.MacroTransactionID = 0;
                // Both old transaction IDs are used as keys into TransactionsMaps, so the lookups
                // depend on the map having entries for them. For example, old main ID 15 mapped to
                // 40 and old related ID 16 mapped to 41 give 40 and 41. If dao is another type,
                // daoX is null and this line throws, which is logged and gives false.
                this.MainTransactionID = Convert.ToInt64( Upgrader.Instance.Mappings.TransactionsMaps[daoX.MainTransactionID] );
                this.RelatedTransactionID = Convert.ToInt64( Upgrader.Instance.Mappings.TransactionsMaps[daoX.RelatedTransactionID] );
                this.TransactionType = daoX.TransactionType;
                this.TransactionStep = daoX.TransactionStep;
                bRet = true;
            }
            catch( Exception exc ) 
            {
                Upgrader.Instance.Log( LogMode.Error, "[MacroTransactionRelationDAO::CopyFromEx] " + exc.Message );
            }

            return bRet;
        }

        protected override void PrepareInsertSQL(ref String strSQL)
        {
            try
            {
                // MacroTransactionID is not in the column list. All four values are numbers and go
                // in unquoted, for example VALUES ( 40, 41, 2, 1 ).
                strSQL = "INSERT INTO " + TABLE_MTR + "( "
                    + FLD_MTR_MAINID + ", "
                    + FLD_MTR_RTID + ", "
                    + FLD_MTR_TTYP + ", "
                    + FLD_MTR_TSTP
                    + " ) VALUES ( "
                    + this.MainTransactionID + ", "
                    + this.RelatedTransactionID + ", "
                    + this.TransactionType + ", "
                    + this.TransactionStep
                    + " )";
            }
            catch( Exception exc ) 
            {
                Upgrader.Instance.Log( LogMode.Error, "[MacroTransactionRelationDAO::PrepareInsertSQL] " + exc.Message );
            }
        }

        /// <summary>
        /// Stores the given ID in MacroTransactionID, which CopyFromEx had set to 0.
        /// </summary>
        protected override void SetID( long lID )
        {
            this.MacroTransactionID = lID;
        }
        #endregion
    }
}
