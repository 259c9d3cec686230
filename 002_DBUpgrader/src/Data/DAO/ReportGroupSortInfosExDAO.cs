/*
 * Holds one ReportGroupSortInfos row from the source database: the report, table and field it
 * describes, the field's display name, and its order index, order mode and operation type. Reset
 * clears every property except ReportGroupSortID, and ReadDbValues fills all eight from the
 * reader's current row.
 */
using System;
using System.Data.OleDb;
using ADOX;

namespace JalroLin.Data.DAO
{
    public class ReportGroupSortInfosExDAO: DAO
    {
        #region Data Members

        public const string TABLE_RGSI_EX = "ReportGroupSortInfos";

        private const string FLD_RGSIX_ID = "ReportGroupSortID";
        private const string FLD_RGSIX_NAME = "ReportName";
        private const string FLD_RGSIX_TBNAME = "TableName";
        private const string FLD_RGSIX_FLDNAME = "FieldName";
        private const string FLD_RGSIX_DISPNAME = "FieldDisplayName";
        private const string FLD_RGSIX_ORDR_INDX = "FieldOrderIndex";
        private const string FLD_RGSIX_ORDR_MODE = "FieldOrderMode";
        /// <summary>
        /// This string is used as the column name exactly as written, so it must match the spelling
        /// in the source table.
        /// </summary>
        private const string FLD_RGSIX_OPR_TYP = "FieldOperatType";

        #endregion
        #region Properties
        public long ReportGroupSortID { get; set; }
        public string ReportName { get; set; }
        public string TableName { get; set; }
        public string FieldName { get; set; }
        public string FieldDisplayName { get; set; }
        public int FieldOrderIndex { get; set; }
        public int FieldOrderMode { get; set; }
        public int FieldOperatType { get; set; }
        #endregion
        #region DAO Methods

        protected override void Reset()
        {
            this.ReportName = null;
            this.TableName = null;
            this.FieldName = null;
            this.FieldDisplayName = null;
            this.FieldOperatType = 0;
            this.FieldOrderIndex = 0;
            this.FieldOrderMode = 0;
        }

        /// <summary>
        /// Returns true only if all eight columns are present and convert. The first failure is
        /// logged and returns false, and properties assigned before it keep their values.
        /// </summary>
        protected override bool ReadDbValues( OleDbDataReader dbReader )
        {
            bool bRet = false;
            Object objVal = null;

            try
            {
                objVal = dbReader[FLD_RGSIX_ID];
                if( IsValidObj( objVal ) ) this.ReportGroupSortID = Convert.ToInt64( objVal );
                objVal = dbReader[FLD_RGSIX_NAME];
                if( IsValidObj( objVal ) ) this.ReportName = Convert.ToString( objVal );
                objVal = dbReader[FLD_RGSIX_TBNAME];
                if( IsValidObj( objVal ) ) this.TableName = Convert.ToString( objVal );
                objVal = dbReader[FLD_RGSIX_FLDNAME];
                if( IsValidObj( objVal ) ) this.FieldName = Convert.ToString( objVal );
                objVal = dbReader[FLD_RGSIX_DISPNAME];
                if( IsValidObj( objVal ) ) this.FieldDisplayName = Convert.ToString( objVal );
                objVal = dbReader[FLD_RGSIX_ORDR_INDX];
                // Convert.ToInt32 throws OverflowException for values outside the int range. It
                // rounds a fractional number to the nearest even integer, so 2.5 becomes 2 and 3.5
                // becomes 4.
                if( IsValidObj( objVal ) ) this.FieldOrderIndex = Convert.ToInt32( objVal );
                objVal = dbReader[FLD_RGSIX_ORDR_MODE];
                if( IsValidObj( objVal ) ) this.FieldOrderMode = Convert.ToInt32( objVal );
                objVal = dbReader[FLD_RGSIX_OPR_TYP];
                if( IsValidObj( objVal ) ) this.FieldOperatType = Convert.ToInt32( objVal );
                bRet = true;
            }
            catch( Exception exc ) 
            {
                Upgrader.Instance.Log( LogMode.Error, "[ReportGroupSortInfosExDAO::ReadDbValues] " + exc.Message );
            }

            return bRet;
        }
        #endregion
    }
}
