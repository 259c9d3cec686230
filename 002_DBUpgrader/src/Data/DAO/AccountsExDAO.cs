/*
 * Holds one Accounts row read from the source database, with the account type kept as text. Reset
 * sets every property back to null, 0.0 or false. ReadDbValues then copies each column of the
 * reader's current row into its property. Columns are looked up by the names in the FLD_ACTX_
 * constants, so those names must match the source table exactly.
 */
using System;
using System.Data.OleDb;
using ADOX;

namespace JalroLin.Data.DAO
{
    public class AccountsExDAO : DAO
    {
        #region Data Members

        public const string TABLE_ACNTEX = "Accounts";

        /// <summary>
        /// These are looked up in the reader by name. A name missing from the source table makes
        /// ReadDbValues fail at that column.
        /// </summary>
        private const string FLD_ACTX_NAME = "AccountName";
        private const string FLD_ACTX_TYPE = "AccountType";
        private const string FLD_ACTX_OPENINGDATE = "OpeningDate";
        private const string FLD_ACTX_OPENINGBAL = "OpeningBalance";
        private const string FLD_ACTX_CURRBAL = "CurrentBalance";
        private const string FLD_ACTX_DESC = "Description";
        private const string FLD_ACTX_INST = "Institution";
        private const string FLD_ACTX_NUM = "Number";
        private const string FLD_ACTX_ADDRS = "Address";
        private const string FLD_ACTX_CITY = "City";
        private const string FLD_ACTX_STATE = "State";
        private const string FLD_ACTX_ZIP = "ZipCode";
        private const string FLD_ACTX_SITE = "Website";
        private const string FLD_ACTX_MAIL = "Email";
        private const string FLD_ACTX_PHONE = "Phone";
        private const string FLD_ACTX_FAX = "Fax";
        private const string FLD_ACTX_VISIBLE = "Visible";

        #endregion
        #region Properties
        public string Name { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// This is nullable, so an account without a usable opening date can stay null and need not
        /// carry a default date. ReadDbValues assigns it only when the column passes IsValidObj.
        /// </summary>
        public Nullable<DateTime> OpeningDate { get; set; }
        public double OpeningBalance { get; set; }
        public double CurrentBalance { get; set; }
        public string Description { get; set; }
        public string Institution { get; set; }
        public string Number { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zipcode { get; set; }
        public string Website { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public bool Visible { get; set; }
        #endregion
        #region DAO Methods

        /// <summary>
        /// Clears all seventeen properties. The two balances become 0.0 and Visible becomes false,
        /// since value types cannot be null.
        /// </summary>
        protected override void Reset()
        {
            this.Name = null;
            this.OpeningDate = null;
            this.Description = null;
            this.Institution = null;
            this.Number = null;
            this.Address = null;
            this.City = null;
            this.State = null;
            this.Zipcode = null;
            this.Website = null;
            this.Email = null;
            this.Phone = null;
            this.Fax = null;
            this.OpeningBalance = 0.0;
            this.CurrentBalance = 0.0;
            this.Type = null;
            this.Visible = false;
        }

        /// <summary>
        /// Fills properties one column at a time and returns true only if every lookup and
        /// conversion succeeds. A failure part way through, such as a missing column or a value
        /// Convert cannot turn into the target type, is logged and gives false. Properties assigned
        /// before the failure keep their new values. Values that IsValidObj rejects are skipped, so
        /// the property keeps its earlier value.
        /// </summary>
        protected override bool ReadDbValues(OleDbDataReader dbReader)
        {
            bool bRet = false;
            Object objVal = null;

            try
            {
                objVal =  dbReader[FLD_ACTX_NAME];
                if( IsValidObj( objVal ) ) this.Name = Convert.ToString( objVal );
                objVal = dbReader[FLD_ACTX_TYPE];
                if( IsValidObj( objVal ) ) this.Type = Convert.ToString( objVal );
                objVal = dbReader[FLD_ACTX_OPENINGDATE];
                // Convert.ToDateTime takes a DateTime as it is and parses a string with the
                // current culture. A string it cannot parse throws FormatException and ends the
                // read.
                if( IsValidObj( objVal ) ) this.OpeningDate = Convert.ToDateTime( objVal );
                objVal = dbReader[FLD_ACTX_OPENINGBAL];
                if( IsValidObj( objVal ) ) this.OpeningBalance = Convert.ToDouble( objVal );
                objVal = dbReader[FLD_ACTX_CURRBAL];
                if( IsValidObj( objVal ) ) this.CurrentBalance = Convert.ToDouble( objVal );
                objVal = dbReader[FLD_ACTX_DESC];
                if( IsValidObj( objVal ) ) this.Description = Convert.ToString( objVal );
                objVal = dbReader[FLD_ACTX_INST];
                if( IsValidObj( objVal ) ) this.Institution = Convert.ToString( objVal );
                objVal = dbReader[FLD_ACTX_ADDRS];
                if( IsValidObj( objVal ) ) this.Address = Convert.ToString( objVal );
                objVal = dbReader[FLD_ACTX_NUM];
                if( IsValidObj( objVal ) ) this.Number = Convert.ToString( objVal );
                objVal = dbReader[FLD_ACTX_CITY];
                if( IsValidObj( objVal ) ) this.City = Convert.ToString( objVal );
                objVal = dbReader[FLD_ACTX_STATE];
                if( IsValidObj( objVal ) ) this.State = Convert.ToString( objVal );
                objVal = dbReader[FLD_ACTX_ZIP];
                if( IsValidObj( objVal ) ) this.Zipcode = Convert.ToString( objVal );
                objVal = dbReader[FLD_ACTX_SITE];
                if( IsValidObj( objVal ) ) this.Website = Convert.ToString( objVal );
                objVal = dbReader[FLD_ACTX_MAIL];
                if( IsValidObj( objVal ) ) this.Email = Convert.ToString( objVal );
                objVal = dbReader[FLD_ACTX_PHONE];
                if( IsValidObj( objVal ) ) this.Phone = Convert.ToString( objVal );
                objVal = dbReader[FLD_ACTX_FAX];
                if( IsValidObj( objVal ) ) this.Fax = Convert.ToString( objVal );
                objVal = dbReader[FLD_ACTX_VISIBLE];
                // Convert.ToBoolean turns any non-zero number into true, so a stored -1 or 1 gives
                // Visible = true and 0 gives false.
                if( IsValidObj( objVal ) ) this.Visible = Convert.ToBoolean( objVal );
                bRet = true;
            }
            catch( Exception exc )
            {
                Upgrader.Instance.Log( LogMode.Error, "[AccountsDAO::ReadDbValues] " + exc.Message );
            }
            return bRet;
        }
        #endregion
    }
}
