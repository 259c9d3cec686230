/*
 * Builds a new-format Budgets row from a row read in the old format. CopyFromEx takes a
 * BudgetsExDAO and copies its name and allocation type. It points the overage envelope at the ID
 * that the shared mapping table holds for the "Unassigned" envelope. PrepareInsertSQL renders
 * these values into an INSERT statement, and SetID stores a given ID in BudgetID. The
 * EnvelopesMaps entry for "Unassigned" must exist before CopyFromEx runs, or the copy fails.
 */
using System;
using JalroLin.Utilities;


namespace JalroLin.Data.DAO
{
    public class BudgetsDAO : DAO
    {
        //===== Data Field members
        //
        public long     BudgetID { get; set; } 
        public string   BudgetName { get; set; } 
        public byte     AllocationType { get; set; } 
        public long     OverageEnvelopeID { get; set; } // should always map to "Unassigned" envelope 

        private const string    TABLE_BUDGET            = "Budgets";
        private const string    FLD_BUDG_ID             = "BudgetID";
        private const string    FLD_BUDG_NAME           = "BudgetName";
        private const string    FLD_BUDG_ALLOC_TYPE     = "AllocationType";
        private const string    FLD_BUDG_OVERAGE_ENVID  = "OverageEnvID";

        // you can't create an empty DAO object!!
        private BudgetsDAO()
        {
        }

        /// <summary>
        /// Passes the source DAO to the base constructor; the parameterless constructor is private,
        /// so a BudgetsDAO cannot be made without one.
        /// </summary>
        public BudgetsDAO( DAO daox ) : base( daox ) 
        {
        }

        /// <summary>
        /// Only AllocationType and BudgetName are cleared. BudgetID and OverageEnvelopeID keep
        /// their values until CopyFromEx or SetID overwrites them.
        /// </summary>
        protected override void Reset()
        {
            AllocationType                  = 0;
            BudgetName                      = null;
        }

        protected override bool CopyFromEx( DAO dao )
        {
            bool fSuccess                   = false;

            BudgetsExDAO daoX               = null;

            try
            {
                // If dao is not a BudgetsExDAO, daoX is null, and the next read of daoX throws a
                // NullReferenceException, which the catch logs before returning false.
                daoX                        = dao as BudgetsExDAO;

                // Zeroed because the insert does not carry an ID; SetID is the member that fills
                // BudgetID.
                BudgetID                    = 0;
                BudgetName                  = daoX.BudgetName;
                AllocationType              = daoX.AllocationType;
                // The Hashtable returns an object, and the (long) cast only unboxes a boxed long.
                // A missing "Unassigned" key gives null and throws a NullReferenceException, and a
                // boxed int throws an InvalidCastException; both end in a false return.
                OverageEnvelopeID           = (long) Upgrader.Instance.Mappings.EnvelopesMaps[ "Unassigned" ];
                fSuccess                    = true;
            }
            catch( Exception e )
            {
                Upgrader.Instance.Log( LogMode.Error, "[BudgetsDAO::CopyFromEx] " + e.Message );
            }

            return fSuccess;
        }

        protected override void PrepareInsertSQL( ref string strSQL )
        {
            try
            {
                // Only the name is quoted and passed through PrepareSQLString; the two numbers are
                // concatenated as they are. With name Home (if PrepareSQLString leaves it
                // unchanged), type 1 and envelope 7, the result is INSERT INTO Budgets (
                // BudgetName, AllocationType,OverageEnvID ) VALUES ( 'Home', 1,7 ).
                strSQL = "INSERT INTO Budgets ( " + 
                            "BudgetName, AllocationType,OverageEnvID"  +
                            " ) VALUES ( '" 
                            + PrepareSQLString( BudgetName )    + "', "
                            + AllocationType                    + ","
                            + OverageEnvelopeID                 +
                            " )";
            }
            catch( Exception e )
            {
                Upgrader.Instance.Log( LogMode.Error, "[BudgetsDAO::PrepareInsertSQL] " + e.Message );
            }
        }

        protected override void SetID( long lID )
        {
            BudgetID                    = lID;
        }
    }
}
