/*
 * Builds one Accounts row from a source-side account record. CopyFromEx reads an AccountsExDAO and
 * copies the name, opening date, balances, descriptive and contact fields, and visibility straight
 * across. Only the account type is translated, through
 * Upgrader.Instance.Mappings.AccountTypesMaps. PrepareInsertSQL turns the properties into a single
 * literal INSERT. It leaves out OpeningDate when that has no value, and it never lists AccountID,
 * which SetID fills afterwards. Neither method throws: CopyFromEx reports failure by returning
 * false, and PrepareInsertSQL by leaving the SQL string as it was passed in.
 */
using System;

namespace JalroLin.Data.DAO
{
    public class AccountsDAO : DAO
    {
        #region Constants
        private const string TABLE_ACNTS = "Accounts";
        private const string FLD_ACTS_ID = "AccountID";
        private const string FLD_ACTS_NAME = "AccountName";
        private const string FLD_ACTS_TYPE = "AccountType";
        private const string FLD_ACTS_OPENINGDATE = "OpeningDate";
        private const string FLD_ACTS_OPENINGBAL = "OpeningBalance";
        private const string FLD_ACTS_CURRBAL = "CurrentBalance";
        private const string FLD_ACTS_DESC = "Description";
        private const string FLD_ACTS_INST = "Institution";
        private const string FLD_ACTS_NUM = "AccountNumber";
        private const string FLD_ACTS_ADDRS = "Address";
        private const string FLD_ACTS_CITY = "City";
        private const string FLD_ACTS_STATE = "State";
        private const string FLD_ACTS_ZIP = "ZipCode";
        private const string FLD_ACTS_SITE = "Website";
        private const string FLD_ACTS_MAIL = "Email";
        private const string FLD_ACTS_PHONE = "Phone";
        private const string FLD_ACTS_FAX = "Fax";
        private const string FLD_ACTS_VISIBLE = "Visible";
        #endregion Constants

        #region Construction
        /// <summary>
        /// Private, so instances can only be made through the constructor that takes a DAO.
        /// </summary>
        private AccountsDAO() : base()
        { }

        public AccountsDAO(DAO daox) : 
            base(daox)
        {}
        #endregion Construction

        #region Properties

        /// <summary>
        /// Key of the new row. CopyFromEx zeroes it, and only SetID gives it a real value.
        /// </summary>
        public long AccountID
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the number mapped from the source type through AccountTypesMaps, not the source
        /// value itself.
        /// </summary>
        public int Type
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so a missing source date drops the OpeningDate column from the INSERT instead
        /// of writing a value.
        /// </summary>
        public DateTime? OpeningDate
        {
            get;
            set;
        }

        public double OpeningBalance
        {
            get;
            set;
        }

        public double CurrentBalance
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public string Institution
        {
            get;
            set;
        }

        public string AccountNumber
        {
            get;
            set;
        }

        public string Address
        {
            get;
            set;
        }

        public string City
        {
            get;
            set;
        }

        public string State
        {
            get;
            set;
        }

        public string Zipcode
        {
            get;
            set;
        }

        public string Website
        {
            get;
            set;
        }

        public string Email
        {
            get;
            set;
        }

        public string Phone
        {
            get;
            set;
        }

        public string Fax
        {
            get;
            set;
        }

        public bool Visible
        {
            get;
            set;
        }
        #endregion Properties

        #region DAO Implementations
        /// <summary>
        /// Sets the fields listed below to null, 0 or false. AccountID is left alone, because
        /// CopyFromEx zeroes it and SetID overwrites it.
        /// </summary>
        protected override void Reset()
        {
            Name = null;
            OpeningDate = null;
            Description = null;
            Institution = null;
            AccountNumber = null;
            Address = null;
            State = null;
            Zipcode = null;
            Website = null;
            Email = null;
            Phone = null;
            Fax = null;

            OpeningBalance = 0;
            CurrentBalance = 0;
            Type = 0;

            Visible = false;
        }

        protected override bool CopyFromEx( DAO dao )
        {
            bool bSuccess = false;       

            AccountsExDAO acntsExDAO = null;

            try
            {
                // For any DAO that is not an AccountsExDAO the cast gives null. The first property
                // read then throws, and the catch logs the error and returns false.
                acntsExDAO = dao as AccountsExDAO;
                
                #region AccountID
                // Every copy starts with AccountID 0. The real key arrives later through SetID.
                this.AccountID = 0;
                #endregion AccountID

                #region Name
                // The name is copied unchanged. Other DAOs in this namespace look up account IDs
                // by account name in AccountsMaps.
                this.Name = acntsExDAO.Name;
                #endregion Name

                #region Type
                {
                    // With no source type the lookup is skipped and Type keeps its current value,
                    // 0 after Reset. Otherwise the AccountTypesMaps result goes through
                    // Convert.ToInt32, and any failure lands in the catch.
                    if (acntsExDAO.Type != null)
                    {
                        this.Type = Convert.ToInt32(Upgrader.Instance.Mappings.AccountTypesMaps[acntsExDAO.Type]);
                    }
                }
                #endregion Type

                #region OpeningDate
                this.OpeningDate = acntsExDAO.OpeningDate;
                #endregion OpeningDate

                #region OpeningBalance
                this.OpeningBalance = acntsExDAO.OpeningBalance;
                #endregion OpeningBalance

                #region CurrentBalance
                this.CurrentBalance = acntsExDAO.CurrentBalance;
                #endregion CurrentBalance

                #region Description
                this.Description = acntsExDAO.Description;
                #endregion Description

                #region Institution
                this.Institution = acntsExDAO.Institution;
                #endregion Institution

                #region AccountNumber
                // The source property is called Number, while the target property and column are
                // AccountNumber.
                this.AccountNumber = acntsExDAO.Number;
                #endregion AccountNumber

                #region Address
                this.Address = acntsExDAO.Address;
                #endregion Address

                #region City
                this.City = acntsExDAO.City;
                #endregion City

                #region State
                this.State = acntsExDAO.State;
                #endregion State

                #region Zipcode
                this.Zipcode = acntsExDAO.Zipcode;
                #endregion Zipcode

                #region Website
                this.Website = acntsExDAO.Website;
                #endregion Website

                #region Email
                this.Email = acntsExDAO.Email;
                #endregion Email

                #region Phone
                this.Phone = acntsExDAO.Phone;
                #endregion Phone

                #region Fax
                this.Fax = acntsExDAO.Fax;
                #endregion Fax

                #region Visible
                // Visible is copied as a bool and later written into the SQL as text.
                this.Visible = acntsExDAO.Visible;
                #endregion Visible

                bSuccess = true;
            }
            catch (Exception ex)
            {
                // Logged, not rethrown. Fields assigned before the failure keep their new values
                // while the method returns false.
                Upgrader.Instance.Log(LogMode.Error, "[AccountsDAO::CopyFromEx] " + ex.Message);
            }

            return bSuccess;
        }

        protected override void PrepareInsertSQL(ref string strSQL)
        {
            try
            {
                // OpeningDate is the only optional column. When it has a value, the code adds both
                // the column name and a quoted PrepareSQLDate literal; when it is null, it adds
                // neither, so the column and value lists stay the same length. Strings go inside
                // single quotes after PrepareSQLString, the balances go unquoted through
                // PrepareSQLNumber, and Type is written as its int text. Visible is appended
                // through bool.ToString, so the statement ends with True or False. For example,
                // Type 2 with no opening date gives "AccountName, AccountType, OpeningBalance" in
                // the column list and "…', 2, " followed by the opening balance in the values.
                strSQL = "INSERT INTO Accounts ( AccountName, AccountType, "
                    + (this.OpeningDate.HasValue ? "OpeningDate, " : "")
                    + "OpeningBalance, CurrentBalance, Description, Institution, AccountNumber, Address, City, State, ZipCode, "
                    + "Website, Email, Phone, Fax, Visible ) VALUES ( '"
                    + this.PrepareSQLString(this.Name) + "', " + this.Type + ", "
                    + (this.OpeningDate.HasValue ? "'" + PrepareSQLDate(this.OpeningDate) + "', " : "")
                    + PrepareSQLNumber(this.OpeningBalance) + ", " + PrepareSQLNumber(this.CurrentBalance) + ", '"
                    + this.PrepareSQLString(this.Description) + "', '"
                    + this.PrepareSQLString(this.Institution) + "', '" + this.PrepareSQLString(this.AccountNumber) + "', '"
                    + this.PrepareSQLString(this.Address) + "', '" + this.PrepareSQLString(this.City) + "', '"
                    + this.PrepareSQLString(this.State) + "', '" + this.PrepareSQLString(this.Zipcode) + "', '" 
                    + this.PrepareSQLString(this.Website) + "', '" + this.PrepareSQLString(this.Email) + "', '"
                    + this.PrepareSQLString(this.Phone) + "', '" + this.PrepareSQLString(this.Fax) + "', " 
                    + this.Visible + " )";
            }
            catch (Exception ex)
            {
                // If building the string throws, strSQL keeps the value passed in, because the ref
                // assignment never happens.
                Upgrader.Instance.Log(LogMode.Error, "[AccountsDAO::PrepareInsertSQL] " + ex.Message);
            }
        }

        /// <summary>
        /// Stores the ID it is given as AccountID, the column the INSERT leaves out.
        /// </summary>
        protected override void SetID(long lID)
        {
            this.AccountID = lID;
        }
        #endregion DAO Implementations
    }
}
