/*
 * Reads one row of the Attachments table through an OleDbDataReader into typed members.
 * ReadDbValues copies each column whose value IsValidObj accepts, converting it to the member's
 * type, and Reset returns the members to empty defaults. Columns are read in a fixed order. The
 * first conversion that throws ends the read, logs the message through Upgrader.Instance and makes
 * the method return false.
 */
using System;
using System.Data.OleDb;
using JalroLin.Data.DAO;

namespace JalroLin.Data.DAO
{
    public class AttachmentsEXDAO : DAO
    {
        #region Constructor
        public AttachmentsEXDAO()
        {
        }
        #endregion

        #region TableName
        public const string TABLE_ATTACH_EX = "Attachments";
        #endregion

        #region Fields
        private const string FLD_ATTACHX_ID     = "AttachmentID";
        private const string FLD_ATTACHX_TRANSID = "TransactionID";
        private const string FLD_ATTACHX_LENGTH = "AttachmentLength";
        private const string FLD_ATTACHX_DATA   = "AttachmentData";
        private const string FLD_ATTACHX_NAME   = "AttachmentName";
        private const string FLD_ATTACHX_FIX    = "NeedFix";
        #endregion

        #region Members
        public long AttachmentID { get; set; }
        public long TransactionID { get; set; }
        public long AttachmentLength { get; set; }
        public byte[] AttachmentData { get; set; }
        public string AttachmentName { get; set; }
        public bool NeedFix { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Clears every member except AttachmentID, which keeps its last value until ReadDbValues
        /// sets it again.
        /// </summary>
        protected override void Reset()
        {
            TransactionID = 0;
            AttachmentLength = 0;
            AttachmentData = null;
            AttachmentName = null;
            NeedFix = false;
        }

        protected override bool ReadDbValues(OleDbDataReader dbReader)
        {
            bool bResult = false;
            object obj = null;

            try
            {
                // read possible null fields
                obj = dbReader[FLD_ATTACHX_ID];
                if (IsValidObj(obj))
                    AttachmentID = Convert.ToInt64(obj);

                obj = dbReader[FLD_ATTACHX_TRANSID];
                if (IsValidObj(obj))
                    TransactionID = Convert.ToInt64(obj);

                // The raw column value is cast, not converted, so a value that is not already a
                // byte array throws InvalidCastException and leaves AttachmentName, NeedFix and
                // AttachmentLength unread for this row.
                obj = dbReader[FLD_ATTACHX_DATA];
                if (IsValidObj(obj))
                    AttachmentData = (byte[])obj;

                obj = dbReader[FLD_ATTACHX_NAME];
                if (IsValidObj(obj))
                    AttachmentName = Convert.ToString(obj);

                obj = dbReader[FLD_ATTACHX_FIX];
                if (IsValidObj(obj))
                    NeedFix = Convert.ToBoolean(obj);

                // AttachmentLength is read last and taken as stored, not derived from
                // AttachmentData.Length, so the two are not tied together here.
                obj = dbReader[FLD_ATTACHX_LENGTH];
                if (IsValidObj(obj))
                    AttachmentLength = Convert.ToInt64(obj);

                bResult = true;
            }
            catch (Exception e)
            {
                // Any exception from a missing column or a failed conversion lands here. Members
                // set before the failure keep their new values while false is returned.
                Upgrader.Instance.Log(LogMode.Error, "[AttachmentsEXDAO::ReadDbValues] " + e.Message);
            }
            return bResult;
        }
        #endregion
    }
}
