/*
 * Builds a new AccountTypes row for the target database from an AccountTypesExDAO source record.
 * The base constructor calls the overridden CopyFromEx to take the AccountType text. Insert then
 * runs the statement from PrepareInsertSQL, and SetID stores the key read back afterwards.
 */
using System;

namespace JalroLin.Data.DAO
{
    public class AccountTypesDAO : DAO
    {
        #region Constants
        private const string TABLE_ACTTYPES = "AccountTypes";
        private const string FLD_ACTTYPE_ID = "AccountTypeID";
        private const string FLD_ACTTYPE_TYPE = "AccountType";
        #endregion

        #region Constructors
        /// <summary>
        /// Private, so an instance can only be built from a source DAO, which runs CopyFromEx
        /// during base construction.
        /// </summary>
        private AccountTypesDAO()
        {
        }

        public AccountTypesDAO(DAO daox)
            :
            base(daox)
        {
        }
        #endregion

        #region Properties
        public long AccountTypeID
        {
            get;
            set;
        }

        public string AccountType
        {
            get;
            set;
        }
        #endregion

        #region Overrides
        protected override void Reset()
        {
            AccountType = null;
        }

        protected override bool CopyFromEx(DAO dao)
        {
            bool bRes = false;

            AccountTypesExDAO accTypExDAO = null;

            try
            {
                // A dao of any other type gives null here, so reading its AccountType throws into
                // the catch, which logs and returns false.
                accTypExDAO = dao as AccountTypesExDAO;

                // The key stays 0 until SetID supplies the value read back after the insert.
                AccountTypeID = 0;
                AccountType = accTypExDAO.AccountType;

                bRes = true;
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[AccountTypesDAO::CopyFromEx] " + e.Message);
            }

            return bRes;
        }

        protected override void PrepareInsertSQL(ref string strSQL)
        {
            try
            {
                // Only AccountType is written; Insert reads the new row's key back afterwards with
                // SELECT @@IDENTITY.
                strSQL = "INSERT INTO AccountTypes( AccountType ) VALUES ('"
                    + PrepareSQLString(AccountType) + "') ";
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[AccountTypesDAO::PrepareInsertSQL] " + e.Message);
            }
        }

        protected override void SetID(long lID)
        {
            AccountTypeID = lID;
        }
        #endregion
    }
}
