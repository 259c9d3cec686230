/*
 * Builds Allocators rows for the target database from AllocatorsExDAO rows. CopyFromEx turns the
 * budget and envelope names into IDs through Upgrader.Instance.Mappings, PrepareInsertSQL writes
 * those values into an INSERT statement, and SetID stores a key in AllocatorID. CopyFromEx must
 * run before PrepareInsertSQL, because the statement reads the IDs that CopyFromEx sets.
 */
using System;
using JalroLin;

namespace JalroLin.Data.DAO
{
    public class AllocatorsDAO : DAO
    {
        #region Constants
        private const string TABLE_ALLOC = "Allocators";
        private const string FLD_ALLOC_ID = "AllocatorID";
        private const string FLD_ALLOC_BUDGID = "BudgetID";
        private const string FLD_ALLOC_ENVID = "EnvelopeID";
        private const string FLD_ALLOC_AMT = "Amount";
        #endregion Constants

        #region Properties
        public long AllocatorID
        {
            get;
            set;
        }
        public long BudgetID
        {
            get;
            set;
        }
        public long EnvelopeID
        {
            get;
            set;
        }
        public double Amount
        {
            get;
            set;
        }
        #endregion Properties

        #region Constructor
        /// <summary>
        /// The parameterless constructor is private, so callers can only build an instance from
        /// another DAO, which is passed on to the base constructor.
        /// </summary>
        private AllocatorsDAO()
        { }

        public AllocatorsDAO(DAO daox) : base(daox)
        { }
        #endregion

        #region Events

        protected override void Reset()
        {
            BudgetID = 0;
            EnvelopeID = 0;
            Amount = 0;
        }

        /// <summary>
        /// dao must be an AllocatorsExDAO. With any other type the as-cast gives null and the first
        /// property access throws; that exception is caught and logged, and the method returns
        /// false.
        /// </summary>
        protected override bool CopyFromEx(DAO dao)
        {
            bool blnResult = false;
            AllocatorsExDAO dbDAOex = null;

            try
            {
                dbDAOex = dao as AllocatorsExDAO;

                // The source row's key is not carried over; AllocatorID changes again only through
                // SetID.
                AllocatorID = 0;

                if (dbDAOex.BudgetName != null)
                {
                    // A null budget name skips the lookup and leaves BudgetID unchanged.
                    // Convert.ToInt64 on a null mapped value gives 0.
                    BudgetID = Convert.ToInt64(Upgrader.Instance.Mappings.BudgetMaps[ dbDAOex.BudgetName ]);
                }

                if (dbDAOex.EnvelopeName != null)
                {
                    EnvelopeID = Convert.ToInt64(Upgrader.Instance.Mappings.EnvelopesMaps[dbDAOex.EnvelopeName]);
                }

                Amount = dbDAOex.Amount;

                blnResult = true;
            }
            catch (Exception ex)
            {
                Upgrader.Instance.Log( LogMode.Error, "[ReportEnvelopesDAO::CopyFromEx] " + ex.Message );
            }

            return blnResult;
        }

        protected override void PrepareInsertSQL(ref string strSQL)
        {
            try
            {
                #region Statement
                // The IDs are concatenated as plain numbers and Amount goes through
                // PrepareSQLNumber. For example, BudgetID 3 and EnvelopeID 7 give "VALUES ( 3, 7,
                // <amount> )". AllocatorID is not in the column list.
                strSQL = "INSERT INTO Allocators" +
                             "( BudgetID, EnvelopeID, Amount " +
                              " ) VALUES ( " +
                              BudgetID + ", " +
                              EnvelopeID + ", " +
                              PrepareSQLNumber(Amount) +
                              " )";
                #endregion
            }
            catch (Exception ex)
            {
                Upgrader.Instance.Log( LogMode.Error, "[ReportEnvelopesDAO::PrepareInsertSQL] " + ex.Message );
            }
        }

        protected override void SetID(long lID)
        {
            AllocatorID = lID;
        }
        #endregion Events
    }
}
