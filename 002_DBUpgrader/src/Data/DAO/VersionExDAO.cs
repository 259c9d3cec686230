/*
 * Reads the source database's Version table, taking MajorVersion, MinorVersion and BuildNumber
 * from each row as ints. A null or DBNull column leaves its value at 0, and a conversion error is
 * logged and rejects the row.
 */
using System;
using System.Data.OleDb;

namespace JalroLin.Data.DAO
{
    public class VersionExDAO : DAO
    {
        #region Constants
        /// <summary>
        /// Public so that callers can use it as the table name in GetAllRows.
        /// </summary>
        public const string TABLE_VERSION_EX = "Version";
        private const string FLD_VERSX_MAJ = "MajorVersion";
        private const string FLD_VERSX_MIN = "MinorVersion";
        private const string FLD_VERSX_BNUM = "BuildNumber";
        #endregion

        #region Properties
        public int MajorVersion
        {
            get;
            set;
        }

        public int MinorVersion
        {
            get;
            set;
        }

        public int BuildNumber
        {
            get;
            set;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Any failure is caught, logged and reported as false, which makes GetAllRows drop the
        /// row.
        /// </summary>
        protected override bool ReadDbValues(OleDbDataReader dbReader)
        {
            bool bRes = false;

            object o = null;

            try
            {
                o = dbReader[FLD_VERSX_MAJ];
                if (true == IsValidObj(o))
                {
                    this.MajorVersion = Convert.ToInt32(o);
                }
                o = dbReader[FLD_VERSX_MIN];
                if (true == IsValidObj(o))
                {
                    this.MinorVersion = Convert.ToInt32(o);
                }
                o = dbReader[FLD_VERSX_BNUM];
                if (true == IsValidObj(o))
                {
                    this.BuildNumber = Convert.ToInt32(o);
                }

                bRes = true;
            }
            catch (Exception e)
            {
                Upgrader.Instance.Log(LogMode.Error, "[VersionExDAO::ReadDbValues] " + e.Message);
            }
        
            return bRes;
        }
        #endregion        
    }
}
