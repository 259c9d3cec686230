/*
 * Holds one MemorizedTransSchedule row from the source database, pairing a schedule ID with a
 * transaction ID. Reset sets both to zero, and ReadDbValues reads them from the reader's current
 * row.
 */
using System;
using System.Data.OleDb;
using ADOX;

namespace JalroLin.Data.DAO
{
    public class MemorizedTransScheduleExDAO : DAO
    {
        #region Data Members

        public const string TABLE_MTSC_EX = "MemorizedTransSchedule";

        private const string FLD_MTSCX_ID = "ScheduleID";
        private const string FLD_MTSCX_TRANSID = "TransactionID";

        #endregion
        #region Properties
        public long ScheduleID { get; set; }
        public long TransactionID { get; set; }
        #endregion
        #region DAO Methods

        protected override void Reset()
        {
            this.ScheduleID = 0;
            this.TransactionID = 0;
        }

        protected override bool ReadDbValues( OleDbDataReader dbReader )
        {
            bool bRet = false;
            Object objVal = null;

            try
            {
                // Convert.ToInt64 accepts any integral column type. A missing column throws from
                // the indexer; that, like a failed conversion, is logged and makes the method
                // return false.
                objVal = dbReader[FLD_MTSCX_ID];
                if( IsValidObj( objVal ) ) this.ScheduleID = Convert.ToInt64( objVal );
                objVal = dbReader[FLD_MTSCX_TRANSID];
                if( IsValidObj( objVal ) ) this.TransactionID = Convert.ToInt64( objVal );
                bRet = true;
            }
            catch( Exception exc )
            {
                Upgrader.Instance.Log( LogMode.Error, "[MemorizedTransScheduleExDAO::ReadDbValues] " + exc.Message );
            }

            return bRet;
        }
        #endregion
    }
}
