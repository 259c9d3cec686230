/*
 * Builds MappingPayees rows for the target database from MappingPayeesExDAO records read from the
 * source. CopyFromEx, run by the base constructor, copies the payee text. It also turns the source
 * envelope and account references into target IDs through the upgrader's EnvelopesMaps and
 * AccountsMaps. PrepareInsertSQL then writes only the columns that hold a value, and SetID stores
 * the new key.
 */
using System;
using System.Data.OleDb;

using JalroLin.Utilities;
using JalroLin.Data.DAO;

namespace JalroLin.Data.DAO
{
    /*
    * This DAO is specified for table MappingPayees
    */
    public class MappingPayeesDAO : DAO
    {
        #region Constants
        public const string TABLE_MP = "MappingPayees";
        private const string FLD_MP_ID = "MappingID";
        private const string FLD_MP_IP = "ImportPayee";
        private const string FLD_MP_RP = "ReplacePayee";
        private const string FLD_MP_AE = "AssignEnvelope";
        private const string FLD_MP_AA = "AssignAccount";
        #endregion

        #region Constructors
        /// <summary>
        /// Private, so instances come only from a source DAO. The new() constraint on GetAllRows
        /// also rules this type out there.
        /// </summary>
        private MappingPayeesDAO()
        {
        }

        public MappingPayeesDAO(DAO daox)
            :
            base(daox)
        {
        }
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

        public long AssignEnvelope
        {
            get;
            set;
        }

        public long AssignAccount
        {
            get;
            set;
        }
        #endregion

        #region Overrides
        protected override void Reset()
        {
            ImportPayee = null;
            ReplacePayee = null;
            AssignEnvelope = 0;
            AssignAccount = 0;
        }

        protected override bool CopyFromEx(DAO dao)
        {
            bool bRes = false;

            MappingPayeesExDAO mapPayeesExDAO = null;

            try
            {
                // A dao of another type gives null here, and the property reads below then throw
                // into the catch, which logs and returns false.
                mapPayeesExDAO = dao as MappingPayeesExDAO;

                MappingID = 0;
                ImportPayee = mapPayeesExDAO.ImportPayee;
                ReplacePayee = mapPayeesExDAO.ReplacePayee;
                // Without a source reference AssignEnvelope keeps 0, which PrepareInsertSQL treats
                // as no envelope.
                if (mapPayeesExDAO.AssignEnvelope != null)
                {
                    // The source value is the key into the envelope map, and the mapped value is
                    // converted to the target's long ID; the account map below works the same way.
                    AssignEnvelope = Convert.ToInt64(Upgrader.Instance.Mappings.EnvelopesMaps[mapPayeesExDAO.AssignEnvelope]);
                }
                if (mapPayeesExDAO.AssignAccount != null)
                {
                    AssignAccount = Convert.ToInt64(Upgrader.Instance.Mappings.AccountsMaps[mapPayeesExDAO.AssignAccount]);
                }

                bRes = true;
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[MappingPayeesDAO::CopyFromEx] " + e.Message);
            }

            return bRes;
        }

        protected override void PrepareInsertSQL(ref string strSQL)
        {
            try
            {
                // The envelope and account columns are added only when their value is positive, so
                // a value of 0 leaves them out. For example, AssignEnvelope 5 and AssignAccount 0
                // give "INSERT INTO MappingPayees( ImportPayee, ReplacePayee, AssignEnvelope )
                // VALUES ( 'a' ,'b', 5 )".
                strSQL = "INSERT INTO MappingPayees( "
                    + FLD_MP_IP + ", "
                    + FLD_MP_RP
                    + ((0 < AssignEnvelope) ? (", " + FLD_MP_AE) : "")
                    + ((0 < AssignAccount) ? (", " + FLD_MP_AA) : "")
                    + " ) VALUES ( '" + PrepareSQLString(ImportPayee)
                    + "' ,'" + PrepareSQLString(ReplacePayee) + "'"
                    + ((0 < AssignEnvelope) ? (", " + AssignEnvelope) : "")
                    + ((0 < AssignAccount) ? (", " + AssignAccount) : "")
                    + " )";
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[MappingPayeesDAO::PrepareInsertSQL] " + e.Message);
            }
        }

        protected override void SetID(long lID)
        {
            MappingID = lID;
        }
        #endregion
    }
}
