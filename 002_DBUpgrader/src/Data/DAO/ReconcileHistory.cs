using System;
using System.Data.OleDb;
using JalroLin;

namespace JalroLin.Data.DAO
{
    public class ReconcileHistoryDAO : DAO
    {
        #region Variables
        private const string TABLE_RH = "ReconcileHistory";
        private const string FLD_RH_RID = "ReconcileID";
        private const string FLD_RH_ACTID = "AccountID";
        private const string FLD_RH_CLBAL = "ClosingBalance";
        private const string FLD_RH_CLDATE = "ClosingDate";
        private const string FLD_RH_RDATE = "ReconcileDate";
        private const string FLD_RH_STATUS = "Status";
        #endregion

        #region Properties
        public long ReconcileID
        {
            get;
            set;
        }
        public long AccountID
        {
            get;
            set;
        }
        public double ClosingBalance
        {
            get;
            set;
        }
        public DateTime? ClosingDate
        {
            get;
            set;
        }
        public DateTime? ReconcileDate
        {
            get;
            set;
        }
        public int Status
        {
            get;
            set;
        }
        #endregion

        #region Constructor
        private ReconcileHistoryDAO()
        { }

        public ReconcileHistoryDAO(DAO daox) : base(daox)
        { }
        #endregion

        #region Events
        protected override void Reset()
        {
            ClosingDate = null;
            ReconcileDate = null;
            AccountID = 0;
            ClosingBalance = 0;
            Status = 0;
        }

        protected override bool CopyFromEx(DAO dao)
        {
            bool blnResult = false;
            ReconcileHistoryExDAO dbDAOex = null;

            try
            {
                dbDAOex = dao as ReconcileHistoryExDAO;

                ReconcileID = 0;

                if (dbDAOex.AccountName != null)
                {
                    AccountID = Convert.ToInt64(Upgrader.Instance.Mappings.AccountsMaps[dbDAOex.AccountName] );
                }

                ClosingBalance = dbDAOex.ClosingBalance;
                ClosingDate = dbDAOex.ClosingDate;
                ReconcileDate = dbDAOex.ReconcileDate;
                Status = dbDAOex.Status;

                blnResult = true;
            }
            catch (Exception ex)
            {
                Upgrader.Instance.Log( LogMode.Error, "[ReconcileHistoryDAO::CopyFromEx] " + ex.Message );
            }

            return blnResult;
        }

        protected override void PrepareInsertSQL(ref string strSQL)
        {
            try
            {
                #region Statement
                strSQL = "INSERT INTO ReconcileHistory" +
                              "( AccountID, ClosingBalance, " +
                              (ClosingDate == null ? "" : "ClosingDate, ") +
                              (ReconcileDate == null ? "" : "ReconcileDate, ") +
                              "Status " +
                           ") VALUES ( " +
                           AccountID + ", " +
                           PrepareSQLNumber(ClosingBalance) + ", " +
                           (ClosingDate == null ? "" : "'" + PrepareSQLDate(ClosingDate) + "', ") +
                           (ReconcileDate == null ? "" : "'" + PrepareSQLDate(ReconcileDate) + "', ") +
                           Status +
                           " )";
                #endregion
            }
            catch (Exception ex)
            {
                Upgrader.Instance.Log( LogMode.Error, "[ReconcileHistoryDAO::PrepareInsertSQL] " + ex.Message );
            }
        }

        protected override void SetID(long lID)
        {
            ReconcileID = lID;
        }
        #endregion
    }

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

        protected override bool ReadDbValues(OleDbDataReader dbReader)
        {
            bool blnResult = false;
            object objTemp = null;

            try
            {
                objTemp = dbReader[FLD_MPX_ID];
                if (IsValidObj(objTemp))
                {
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
                Upgrader.Instance.Log( LogMode.Error, "[MacroTransactionRelationExDAO:CopyFromEx] " + ex.Message );
            }

            return blnResult;
        }
        #endregion
    }

    public class ReportAmountsDAO : DAO
    {
        #region Variables
        private const string TABLE_RPAMT = "ReportAmounts";
        private const string FLS_RPAMT_ID = "ReportAmountID";
        private const string FLD_RPAMT_RPID = "ReportID";
        private const string FLD_RPAMT_CTYPE = "ConditionType";
        private const string FLD_RPAMT_CAMT = "ConditionAmount";
        private const string FLD_RPAMT_CJOIN = "ConditionJoin";
        #endregion

        #region Properties
        public long ReportAmountID
        {
            get;
            set;
        }
        public long ReportID
        {
            get;
            set;
        }
        public int ConditionType
        {
            get;
            set;
        }
        public double ConditionAmount
        {
            get;
            set;
        }
        public int ConditionJoin
        {
            get;
            set;
        }
        #endregion

        #region Constructor
        private ReportAmountsDAO()
        { }

        public ReportAmountsDAO(DAO daox) : base(daox)
        { }
        #endregion

        #region Events
        protected override void Reset()
        {
            ReportID= 0;
            ConditionType = 0;
            ConditionAmount = 0;
            ConditionJoin = 0;
        }

        protected override bool CopyFromEx(DAO dao)
        {
            bool blnResult = false;
            ReportAmountsExDAO dbDAOex = null;

            try
            {
                dbDAOex = dao as ReportAmountsExDAO;

                ReportAmountID = 0;

                if (dbDAOex.ReportName != null)
                {
                    ReportID = Convert.ToInt64(Upgrader.Instance.Mappings.ReportsMaps[dbDAOex.ReportName] );
                }

                ConditionType = dbDAOex.ConditionType;
                ConditionAmount = dbDAOex.ConditionAmount;
                ConditionJoin = dbDAOex.ConditionJoin;

                blnResult = true;
            }
            catch (Exception ex)
            {
                Upgrader.Instance.Log( LogMode.Error, "[ReportAmountsDAO::CopyFromEx] " + ex.Message );
            }

            return blnResult;
        }

        protected override void PrepareInsertSQL(ref string strSQL)
        {
            try
            {
                #region SQL Statement
                strSQL = "INSERT INTO ReportAmounts" +
                         "( ReportID, ConditionType, ConditionAmount, ConditionJoin " +
                              " ) VALUES ( " +
                              ReportID + ", " +
                              ConditionType + ", " +
                              PrepareSQLNumber(ConditionAmount) + ", " +
                              PrepareSQLNumber(ConditionJoin) +
                              " )";
                #endregion
            }
            catch (Exception ex)
            {
                Upgrader.Instance.Log( LogMode.Error, "[ReportAmountsDAO::PrepareInsertSQL] " + ex.Message );
            }
        }

        protected override void SetID(long lID)
        {
            ReportAmountID = lID;
        }
        #endregion        
    }

    public class EnvelopesDAO : DAO
    {
        #region Variables
        public const string TABLE_ENVELOPES = "Envelopes";
        public const string FLD_ENV_ID = "EnvelopeID";
        private const string FLD_ENV_NAME = "EnvelopeName";
        private const string FLD_ENV_DESC = "Description";
        private const string FLD_ENV_PID = "ParentEnvelopeID";
        private const string FLD_ENV_TAX = "TaxRelated";
        private const string FLD_ENV_DISP = "Display";
        private const string FLD_ENV_CURRBAL = "CurrentBalance";
        #endregion

        #region Properties
        public long EnvelopeID
        {
            get;
            set;
        }
        public string EnvelopeName
        {
            get;
            set;
        }
        public string Description
        {
            get;
            set;
        }
        public long ParentEnvelopeID
        {
            get;
            set;
        }
        public bool TaxRelated
        {
            get;
            set;
        }
        public bool Display
        {
            get;
            set;
        }
        public double CurrentBalance
        {
            get;
            set;
        }
        #endregion

        #region Constructor
        private EnvelopesDAO()
        { }

        public EnvelopesDAO(DAO daox) : base(daox)
        { }
        #endregion

        #region Events
        protected override void Reset()
        {
            ParentEnvelopeID = 0;
            CurrentBalance = 0;
            EnvelopeName = null;
            Description = null;
            TaxRelated = false;
            Display = false;
        }

        protected override bool CopyFromEx(DAO dao)
        {
            bool blnResult = false;
            EnvelopesExDAO dbDAOex = null;

            try
            {
                dbDAOex = dao as EnvelopesExDAO;

                EnvelopeID = 0;
                EnvelopeName = dbDAOex.EnvelopeName;
                Description = dbDAOex.Description;

                if (dbDAOex.ParentEnvelopeName != null)
                {
                    ParentEnvelopeID = Convert.ToInt64(Upgrader.Instance.Mappings.EnvelopesMaps[dbDAOex.ParentEnvelopeName]);
                }

                TaxRelated = dbDAOex.TaxRelated;
                Display = dbDAOex.Display;
                CurrentBalance = dbDAOex.CurrentBalance;

                blnResult = true;
            }
            catch (Exception ex)
            {
                Upgrader.Instance.Log( LogMode.Error, "[EnvelopesDAO::CopyFromEx] " + ex.Message );
            }

            return blnResult;
        }

        protected override bool ReadDbValues(OleDbDataReader dbReader)
        {
            bool blnResult = false;

            try
            {
                if (IsValidObj(dbReader[FLD_ENV_ID]))
                {
                    EnvelopeID = Convert.ToInt64(dbReader[FLD_ENV_ID]);
                }

                if (IsValidObj(dbReader[FLD_ENV_PID]))
                {
                    ParentEnvelopeID = Convert.ToInt64(dbReader[FLD_ENV_PID]);
                }

                blnResult = true;
            }
            catch (Exception ex)
            {
                Upgrader.Instance.Log( LogMode.Error, "[EnvelopesDAO::ReadDbValues] " + ex.Message );
            }

            return blnResult;
        }

        protected override void PrepareInsertSQL(ref string strSQL)
        {
            try
            {
                #region Statement
                strSQL = "INSERT INTO Envelopes" +
                             "( EnvelopeName, Description, ParentEnvelopeID, TaxRelated, Display, CurrentBalance " +
                              " ) VALUES ( " +
                              "'" + PrepareSQLString(EnvelopeName) + "', " +
                              "'" + PrepareSQLString(Description) + "', " +
                              ParentEnvelopeID + ", " +
                              (TaxRelated ? "-1" : "0") + ", " +
                              (Display ? "-1" : "0") + ", " +
                              PrepareSQLNumber(CurrentBalance) +
                              " )";
                #endregion
            }
            catch (Exception ex)
            {
                Upgrader.Instance.Log( LogMode.Error, "[EnvelopesDAO::PrepareInsertSQL] " + ex.Message );
            }
        }

        protected override void PrepareSelectSQL(ref string strSQL)
        {
            strSQL = "SELECT * FROM Envelopes" +
                     " WHERE EnvelopeName = '" + PrepareSQLString(EnvelopeName) + "'";
        }

        protected override bool PrepareUpdateSQL(ref string strSQL)
        {
            try
            {
                #region Statement
                strSQL = "UPDATE Envelopes SET " +
                            "Description = '" + PrepareSQLString(Description) + "', " +
                            "TaxRelated = " + (TaxRelated ? "-1" : "0") + ", " +
                            "Display = " + (Display ? "-1" : "0") + ", " +
                            "CurrentBalance = " + PrepareSQLNumber(CurrentBalance) +
                            " WHERE EnvelopeName = " + "'" + PrepareSQLString(EnvelopeName) + "'";
                #endregion
            }
            catch (Exception ex)
            {
                Upgrader.Instance.Log( LogMode.Error, "[EnvelopesDAO::PrepareUpdateSQL] " + ex.Message );
            }

            return true;
        }

        protected override void SetID(long lID)
        {
            EnvelopeID = lID;
        }

        public bool UpdateParentID(OleDbConnection dbConnection)
        {
            bool blnResult = true;
            OleDbCommand dbCommand = null;
            OleDbTransaction dbTransaction = null;
            string strSQL = null;

            try
            {
                #region Statement
                strSQL = "UPDATE Envelopes SET " +
                         "ParentEnvelopeID = " + ParentEnvelopeID +
                         " WHERE EnvelopeID = " + EnvelopeID;
                #endregion

                dbCommand = dbConnection.CreateCommand();
                dbTransaction = dbConnection.BeginTransaction();
                dbCommand.Transaction = dbTransaction;
                dbCommand.CommandText = strSQL;
                ExecuteSQL(dbCommand);

                if (dbTransaction != null)
                {
                    dbTransaction.Commit();
                }
            }
            catch (Exception ex)
            {
                blnResult = false;

                try
                {
                    if (dbTransaction != null)
                    {
                        dbTransaction.Rollback();
                    }
                }
                catch {}
               
                Upgrader.Instance.Log( LogMode.Error, "[EnvelopesDAO::UpdateParentID] " + ex.Message );
            }

            return blnResult;
        }
        #endregion        
    }

    public class AccountTransferTransExDAO : DAO
    {
        #region Constants
        public const string TABLE_ATTRANS_EX = "AccountTransferTrans";
        private const string FLD_ATTRANSX_ID  = "SubTransactionID";
        private const string FLD_ATTRANSX_TRANSID = "TransactionID";
        private const string FLD_ATTRANSX_SRC_ACTNAME = "SourceAccountName";
        private const string FLD_ATTRANSX_TRG_ACTNAME = "TargetAccountName";
        private const string FLD_ATTRANSX_AMT = "Amount";
        private const string FLD_ATTRANSX_CR = "CR";
        private const string FLD_ATTRANSX_TAG = "Tag";
        #endregion Constants

        #region Properties
        public long SubTransactionID
        {
            get;
            set;
        }
        public long TransactionId
        {
            get;
            set;
        }
        public string SourceAccountName
        {
            get;
            set;
        }
        public string TargetAccountName
        {
            get;
            set;
        }
        public double Amount
        {
            get;
            set;
        }
        public string CR
        {
            get;
            set;
        }
        public string Tag
        {
            get;
            set;
        }
        #endregion Properties

        #region Events
        protected override void Reset()
        {
            TransactionId = 0;
            SourceAccountName = null;
            TargetAccountName = null;
            Amount = 0;
            CR = null;
            Tag = null;
        }

        protected override bool ReadDbValues(OleDbDataReader dbReader)
        {
            bool blnResult = false;
            object objTemp = null;

            try
            {
                objTemp = dbReader[FLD_ATTRANSX_ID];

                if (IsValidObj(objTemp))
                {
                    SubTransactionID = Convert.ToInt64(objTemp);
                }

                objTemp = dbReader[FLD_ATTRANSX_TRANSID];

                if (IsValidObj(objTemp))
                {
                    TransactionId = Convert.ToInt64(objTemp);
                }

                objTemp = dbReader[FLD_ATTRANSX_SRC_ACTNAME];
                if (IsValidObj(objTemp))
                {
                    SourceAccountName = Convert.ToString(objTemp);
                }

                objTemp = dbReader[FLD_ATTRANSX_TRG_ACTNAME];
                if (IsValidObj(objTemp))
                {
                    TargetAccountName = Convert.ToString(objTemp);
                }

                objTemp = dbReader[FLD_ATTRANSX_AMT];

                if (IsValidObj(objTemp))
                {
                    Amount = Convert.ToDouble(objTemp);
                }

                objTemp = dbReader[FLD_ATTRANSX_CR];

                if (IsValidObj(objTemp))
                {
                    CR = Convert.ToString(objTemp);
                }

                objTemp = dbReader[FLD_ATTRANSX_TAG];

                if (IsValidObj(objTemp))
                {
                    Tag = Convert.ToString(objTemp);
                }

                blnResult = true;
            }
            catch (Exception ex)
            {
                Upgrader.Instance.Log( LogMode.Error, "[AccountTransferTransExDAO::ReadDbValues] " + ex.Message );
            }

            return blnResult;
        }
        #endregion Events
    }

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

        protected override bool CopyFromEx(DAO dao)
        {
            bool blnResult = false;
            AllocatorsExDAO dbDAOex = null;

            try
            {
                dbDAOex = dao as AllocatorsExDAO;

                AllocatorID = 0;

                if (dbDAOex.BudgetName != null)
                {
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
