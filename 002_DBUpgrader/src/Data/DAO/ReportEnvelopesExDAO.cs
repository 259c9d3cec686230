/*
 * Reads one row of the ReportEnvelopes table, linking a report name to an envelope name, into
 * typed members through an OleDbDataReader. ReadDbValues fills ReportEnvelopeID, ReportName and
 * EnvelopeName in that order, skipping values IsValidObj rejects. It logs any exception through
 * Upgrader.Instance and returns false.
 */
using System;
using System.Data.OleDb;

namespace JalroLin.Data.DAO
{
    public class ReportEnvelopesExDAO : DAO
    {
        #region Constructor
        public ReportEnvelopesExDAO()
        {
        }
        #endregion

        #region TableName
        public const string TABLE_RE_EX = "ReportEnvelopes";
        #endregion

        #region Fields
        private const string FLD_REX_ID      = "ReportEnvelopeID";
        private const string FLD_REX_REPNAME = "ReportName";
        private const string FLD_REX_ENVNAME = "EnvelopeName";
        #endregion

        #region Members
        public long ReportEnvelopeID { get; set; }
        public string ReportName { get; set; }
        public string EnvelopeName { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// ReportEnvelopeID is not cleared; it changes only when ReadDbValues reads a valid value.
        /// </summary>
        protected override void Reset()
        {
            ReportName = null;
            EnvelopeName = null;
        }

        protected override bool ReadDbValues(OleDbDataReader dbReader)
        {
            bool bResult = false;
            object obj = null;

            try
            {
                // read possible null fields
                obj = dbReader[FLD_REX_ID];
                if (IsValidObj(obj))
                    ReportEnvelopeID = Convert.ToInt64(obj);

                obj = dbReader[FLD_REX_REPNAME];
                if (IsValidObj(obj))
                    ReportName = Convert.ToString(obj);

                obj = dbReader[FLD_REX_ENVNAME];
                // Both names stay as text, and nothing in this class turns them into IDs.
                if (IsValidObj(obj))
                    EnvelopeName = Convert.ToString(obj);

                bResult = true;
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[ReportEnvelopesExDAO::ReadDbValues] " + e.Message);
            }
            return bResult;
        }
        #endregion
    }
}
