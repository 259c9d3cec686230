/*
 * Holds one row of the source MappingPayees table, with every part of a payee mapping kept as
 * text: the imported payee, its replacement, and the envelope and account to assign, all by name.
 * ReadDbValues copies, in order, each column that IsValidObj accepts into its property. If any
 * step throws, the error is logged and the method returns false. Reset clears the four text
 * properties but leaves MappingID as it is.
 */
using System;
using System.Data.OleDb;
using JalroLin;

namespace JalroLin.Data.DAO
{
    public class MappingPayeesExDAO : DAO
    {
        #region Variables
        public const string TABLE_MP_EX = "MappingPayees";
        private const string FLD_MPX_ID = "MappingID";
        private const string FLD_MPX_IP = "ImportPayee";
        private const string FLD_MPX_RP = "ReplacePayee";
        private const string FLD_MPX_AE = "AssignEnvelope";
        private const string FLD_MPX_AA = "AssignAccount";
        #endregion

        #region Properties
        public long MappingID
        {
            get;
            set;
        }
        public string ImportPayee
        {
            get;
            set;
        }
        public string ReplacePayee
        {
            get;
            set;
        }
        public string AssignEnvelope
        {
            get;
            set;
        }
        public string AssignAccount
        {
            get;
            set;
        }
        #endregion

        #region Events
        protected override void Reset()
        {
            ImportPayee = null;
            ReplacePayee = null;
            AssignEnvelope = null;
            AssignAccount = null;
        }

        /// <summary>
        /// A column that IsValidObj rejects leaves its property at its current value. A failure
        /// partway leaves the earlier properties already set.
        /// </summary>
        protected override bool ReadDbValues(OleDbDataReader dbReader)
        {
            bool blnResult = false;
            object objTemp = null;

            try
            {
                objTemp = dbReader[FLD_MPX_ID];
                if (IsValidObj(objTemp))
                {
                    // Convert.ToInt64 accepts any numeric column type; a fractional value rounds
                    // to even, so 2.5 gives 2.
                    MappingID = Convert.ToInt64(objTemp);
                }

                objTemp = dbReader[FLD_MPX_IP];
                if (IsValidObj(objTemp))
                {
                    ImportPayee = Convert.ToString(objTemp);
                }

                objTemp = dbReader[FLD_MPX_RP];
                if (IsValidObj(objTemp))
                {
                    ReplacePayee = Convert.ToString(objTemp);
                }

                objTemp = dbReader[FLD_MPX_AE];
                if (IsValidObj(objTemp))
                {
                    AssignEnvelope = Convert.ToString(objTemp);
                }

                objTemp = dbReader[FLD_MPX_AA];
                if (IsValidObj(objTemp))
                {
                    AssignAccount = Convert.ToString(objTemp);
                }

                blnResult = true;
            }
            catch (Exception ex)
            {
                // The exception does not reach the caller; only the false result shows the
                // failure.
                Upgrader.Instance.Log( LogMode.Error, "[MacroTransactionRelationExDAO:CopyFromEx] " + ex.Message );
            }

            return blnResult;
        }
        #endregion
    }
}
