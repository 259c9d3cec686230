/*
 * Holds one Goals row from the source database, with the linked account and envelope kept by name
 * rather than by ID. Reset clears all seven properties, and ReadDbValues copies each column of the
 * reader's current row into the matching property.
 */
using System;
using System.Data.OleDb;
using ADOX;

namespace JalroLin.Data.DAO
{
    public class GoalsExDAO: DAO
    {
        #region Data Members

        public const string TABLE_GOALS_EX = "Goals";

        private const string FLD_GLX_NAME = "GoalName";
        private const string FLD_GLX_ACTNAME = "AccountName";
        private const string FLD_GLX_ENVNAME = "EnvelopeName";
        private const string FLD_GLX_AMT = "Amount";
        private const string FLD_GLX_TRGDATE = "TargetDate";
        private const string FLD_GLX_INTVLTYPE = "IntervalType";
        private const string FLD_GLX_FRCASTTYPE = "ForecastType";

        #endregion
        #region Properties
        public string GoalName { get; set; }
        public string AccountName { get; set; }
        public string EnvelopeName { get; set; }
        public double Amount { get; set; }
        /// <summary>
        /// This is nullable, so when the TargetDate column fails IsValidObj the property keeps its
        /// earlier value, which is null after Reset, rather than a default date.
        /// </summary>
        public Nullable<DateTime> TargetDate { get; set; }
        public byte IntervalType { get; set; }
        public byte ForecastType { get; set; }
        #endregion
        #region DAO Methods

        protected override void Reset()
        {
            this.TargetDate = null;
            this.GoalName = null;
            this.AccountName = null;
            this.EnvelopeName = null;
            this.Amount = 0.0;
            this.IntervalType = 0;
            this.ForecastType = 0;
        }

        /// <summary>
        /// Returns true only if all seven lookups and conversions succeed. The first missing column
        /// or failed conversion is logged and gives false, and the properties assigned before it
        /// keep their values.
        /// </summary>
        protected override bool ReadDbValues( OleDbDataReader dbReader )
        {
            bool bRet = false;
            Object objVal = null;

            try
            {
                objVal = dbReader[FLD_GLX_NAME];
                if( IsValidObj( objVal ) ) this.GoalName = Convert.ToString( objVal );
                objVal = dbReader[FLD_GLX_ACTNAME];
                if( IsValidObj( objVal ) ) this.AccountName = Convert.ToString( objVal );
                objVal = dbReader[FLD_GLX_ENVNAME];
                if( IsValidObj( objVal ) ) this.EnvelopeName = Convert.ToString( objVal );
                objVal = dbReader[FLD_GLX_AMT];
                if( IsValidObj( objVal ) ) this.Amount = Convert.ToDouble( objVal );
                objVal = dbReader[FLD_GLX_TRGDATE];
                if( IsValidObj( objVal ) ) this.TargetDate = Convert.ToDateTime( objVal );
                objVal = dbReader[FLD_GLX_INTVLTYPE];
                // IntervalType and ForecastType are bytes, so Convert.ToByte throws
                // OverflowException for stored values outside 0 to 255. A value of 3 stored as
                // Int32 converts to 3.
                if( IsValidObj( objVal ) ) this.IntervalType = Convert.ToByte( objVal );
                objVal = dbReader[FLD_GLX_FRCASTTYPE];
                if( IsValidObj( objVal ) ) this.ForecastType = Convert.ToByte( objVal );

                bRet = true;
            }
            catch( Exception exc )
            {
                Upgrader.Instance.Log( LogMode.Error, "[GoalsExDAO::ReadDbValues] " + exc.Message );
            }

            return bRet;
        }
        #endregion
    }
}
