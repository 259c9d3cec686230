/*
 * Reads one MacroTransactionRelation row: a macro transaction ID, the main and related transaction
 * IDs it links, and two integer codes for type and step. ReadDbValues converts the five columns in
 * table order, each only when IsValidObj accepts it. It logs and returns false on the first
 * exception. Reset zeroes the four link and code properties but not MacroTransactionID, which
 * keeps its value until a row assigns it.
 */
using System;
using System.Data.OleDb;


namespace JalroLin.Data.DAO
{
    public class MacroTransactionRelationExDAO : DAO
    {
        public  const string    TABLE_MTR_EX            = "MacroTransactionRelation";

        private const string    FLD_MTRX_ID             = "MacroTransactionID";
        private const string    FLD_MTRX_MAINID         = "MainTransactionID"; 
        private const string    FLD_MTRX_RTID           = "RelatedTransactionID"; 
        private const string    FLD_MTRX_TTYP           = "TransactionType"; 
        private const string    FLD_MTRX_TSTP           = "TransactionStep"; 
    

        public long     MacroTransactionID { get; set; }
        public long     MainTransactionID { get; set; }
        public long     RelatedTransactionID { get; set; }
        public int      TransactionType { get; set; }
        public int      TransactionStep { get; set; }

        protected override void Reset()
        {
            MainTransactionID           = 0;
            RelatedTransactionID        = 0;
            TransactionType             = 0;
            TransactionStep             = 0;
        }
        
        protected override bool ReadDbValues( OleDbDataReader dbReader )
        {
            bool fSuccess               = false;
            object obv                  = null;

            try
            {
                obv                     = dbReader[ FLD_MTRX_ID ];
                if( IsValidObj( obv ) )
                    MacroTransactionID          = Convert.ToInt64( obv );

                obv                     = dbReader[ FLD_MTRX_MAINID ];
                if( IsValidObj( obv ) )
                    MainTransactionID           = Convert.ToInt64( obv );
                
                obv                     = dbReader[ FLD_MTRX_RTID ];
                if( IsValidObj( obv ) )
                    RelatedTransactionID        = Convert.ToInt64( obv );

                // Convert.ToInt32 throws an OverflowException for a value outside the int range,
                // such as 3000000000, which ends the read with false. The two ID columns before it
                // convert to Int64 and accept such values.
                obv                     = dbReader[ FLD_MTRX_TTYP ];
                if( IsValidObj( obv ) )
                    TransactionType             = Convert.ToInt32( obv );

                obv                     = dbReader[ FLD_MTRX_TSTP ];
                if( IsValidObj( obv ) )
                    TransactionStep             = Convert.ToInt32( obv );

                fSuccess                    = true;
            }
            catch( Exception e )
            {
                Upgrader.Instance.Log( LogMode.Error, "[MacroTransactionRelationExDAO:CopyFromEx] " + e.Message );
            }

            return fSuccess;
        }
    }
}
