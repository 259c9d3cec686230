/*
 * Reads one row of the ReportFields table in the form that names its report by ReportName rather
 * than by ID, converting each column to the matching member type. Reset clears the layout members
 * and ReadDbValues fills them in column order, skipping values IsValidObj rejects.
 * ReportFieldsDAO.CopyFromEx takes these members and resolves ReportName into a report ID. Any
 * exception during the read is logged through Upgrader.Instance and turns the result into false.
 */
using System;
using System.Data.OleDb;

namespace JalroLin.Data.DAO
{
    public class ReportFieldsExDAO : DAO
    {
        #region Constructor
        public ReportFieldsExDAO()
        {
        }
        #endregion

        #region TableName
        public const string TABLE_RFLD_EX = "ReportFields";
        #endregion

        #region Fields
        private const string FLD_RFLDX_ID       = "ReportFieldID";
        private const string FLD_RFLDX_NAME     = "ReportName";
        private const string FLD_RFLDX_TBNAME   = "TableName";
        private const string FLD_RFLDX_FLDNAME  = "FieldName";
        private const string FLD_RFLDX_DISPNAME = "FieldDisplayName";
        private const string FLD_RFLDX_FLDWDTH  = "FieldWidth";
        private const string FLD_RFLDX_FLDSEL   = "FieldSelected";
        private const string FLD_RFLDX_FLDORDR  = "FieldOrder";
        private const string FLD_RFLDX_FLDALGN  = "FieldAlign";
        private const string FLD_RFLDX_FLDMUST  = "FieldMust";
        #endregion

        #region Members
        public long ReportFieldID { get; set; }
        public string ReportName { get; set; }
        public string TableName { get; set; }
        public string FieldName { get; set; }
        public string FieldDisplayName { get; set; }
        public float FieldWidth { get; set; }
        public bool FieldSelected { get; set; }
        public int FieldOrder { get; set; }
        public int FieldAlign { get; set; }
        public bool FieldMust { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// ReportFieldID is left as it is and only changes through ReadDbValues.
        /// </summary>
        protected override void Reset()
        {
            ReportName = null;
            TableName = null;
            FieldName = null;
            FieldDisplayName = null;
            FieldWidth = 0;
            FieldOrder = 0;
            FieldAlign = 0;
            FieldSelected = false;
            FieldMust = false;
        }

        protected override bool ReadDbValues(OleDbDataReader dbReader)
        {
            bool bResult = false;
            object obj = null;

            try
            {
                // read possible null fields
                obj = dbReader[FLD_RFLDX_ID];
                if (IsValidObj(obj))
                    ReportFieldID = Convert.ToInt64(obj);

                obj = dbReader[FLD_RFLDX_NAME];
                // The report is known here only by name; an empty or unmatched name is not checked
                // at this point.
                if (IsValidObj(obj))
                    ReportName = Convert.ToString(obj);

                obj = dbReader[FLD_RFLDX_TBNAME];
                if (IsValidObj(obj))
                    TableName = Convert.ToString(obj);

                obj = dbReader[FLD_RFLDX_FLDNAME];
                if (IsValidObj(obj))
                    FieldName = Convert.ToString(obj);

                obj = dbReader[FLD_RFLDX_DISPNAME];
                if (IsValidObj(obj))
                    FieldDisplayName = Convert.ToString(obj);

                obj = dbReader[FLD_RFLDX_FLDWDTH];
                // FieldWidth is converted to a float, so a double column loses digits beyond float
                // precision; for example, 1.23456789 becomes about 1.234568.
                if (IsValidObj(obj))
                    FieldWidth = Convert.ToSingle(obj);

                obj = dbReader[FLD_RFLDX_FLDSEL];
                // Convert.ToBoolean maps a numeric column to true for any nonzero value and to
                // false for 0.
                if (IsValidObj(obj))
                    FieldSelected = Convert.ToBoolean(obj);

                obj = dbReader[FLD_RFLDX_FLDORDR];
                // Convert.ToInt32 throws OverflowException for values outside the int range, which
                // ends the read before FieldAlign and FieldMust.
                if (IsValidObj(obj))
                    FieldOrder = Convert.ToInt32(obj);

                obj = dbReader[FLD_RFLDX_FLDALGN];
                if (IsValidObj(obj))
                    FieldAlign = Convert.ToInt32(obj);

                obj = dbReader[FLD_RFLDX_FLDMUST];
                if (IsValidObj(obj))
                    FieldMust = Convert.ToBoolean(obj);

                bResult = true;
            }
            catch (Exception e)
            {
                // Members read before the failing column keep their new values.
                Upgrader.Instance.Log(LogMode.Error, "[ReportFieldsExDAO::ReadDbValues] " + e.Message);
            }
            return bResult;
        }
        #endregion
    }
}
