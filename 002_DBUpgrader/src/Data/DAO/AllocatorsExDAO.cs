/*
 * Loads one row of the Allocators table into plain properties: the allocator's budget and envelope
 * are held by name, and its amount is held as a double. ReadDbValues pulls four columns from an
 * open OleDbDataReader and converts each value that IsValidObj accepts. It reports success as a
 * bool instead of throwing. Reset clears the name and amount properties.
 */
using System;
using System.Data.OleDb;


namespace JalroLin.Data.DAO
{
    public class AllocatorsExDAO : DAO
    {
        public  const string    TABLE_ALLOC_EX      = "Allocators";

        private const string    FLD_ALLOCX_ID       = "AllocatorID";
        private const string    FLD_ALLOCX_BUDGNAME = "BudgetName";
        private const string    FLD_ALLOCX_ENVNAME  = "EnvelopeName";
        private const string    FLD_ALLOCX_AMT      = "Amount";

        public long         AllocatorID { get; set; }
        public string       BudgetName { get; set; }
        public string       EnvelopeName { get; set; }
        public double       Amount { get; set; }

        /// <summary>
        /// AllocatorID is not cleared here, so it keeps its earlier value until ReadDbValues
        /// assigns it again.
        /// </summary>
        protected override void Reset()
        {
            BudgetName                      = null;
            EnvelopeName                    = null;
            Amount                          = 0.0;
        }

        protected override bool ReadDbValues( OleDbDataReader dbReader )
        {
            bool fSuccess                   = false;
            object obv                      = null;

            try
            {
                obv                         = dbReader[ FLD_ALLOCX_ID ];
                // A value that IsValidObj rejects is skipped, so the property keeps its current
                // value. Convert.ToInt64 rounds a fractional value to the nearest integer, with
                // ties going to even, so 2.5 becomes 2.
                if( IsValidObj( obv ) )
                    AllocatorID                 = Convert.ToInt64( obv );

                obv                         = dbReader[ FLD_ALLOCX_BUDGNAME ];
                if( IsValidObj( obv ) )
                    BudgetName                  = Convert.ToString( obv );

                obv                         = dbReader[ FLD_ALLOCX_ENVNAME ];
                if( IsValidObj( obv ) )
                    EnvelopeName                = Convert.ToString( obv );

                obv                         = dbReader[ FLD_ALLOCX_AMT ];
                if( IsValidObj( obv ) )
                    Amount                      = Convert.ToDouble( obv );

                // Reached only when every lookup and conversion above succeeded. An exception
                // part-way, such as a FormatException from Convert.ToInt64 on a non-numeric text
                // ID, leaves the earlier properties set, logs the message and returns false.
                fSuccess                    = true;
            }
            catch( Exception e )
            {
                Upgrader.Instance.Log( LogMode.Error, "[AllocatorsExDAO::ReadDbValues] " + e.Message );
            }

            return fSuccess;
        }
   }
}
