/*
 * Builds Jet OLE DB connection strings and opens connections from a connection string kept in a
 * static property. SetConnection sets that property and GetConnection reads it, so the string has
 * to be set before any connection is requested.
 */
using System;
using System.Data.OleDb;

using ADOX;

using JalroLin.Data.DAO;

namespace JalroLin
{
    public class DbHelper
    {
        #region ** data members & properties

        /// <summary>
        /// This connection-string fragment starts with a space and ends with a semicolon, so it can
        /// follow a string that ends in ";", such as the one PrepareConnectionString returns.
        /// </summary>
        public const string EXCLUSIVE_MODE = " Mode = 12;";

		public static string Connection { get; set; }

        #endregion

        #region ** methods

        /// <summary>
        /// Returns an open connection, or returns null after logging the error if construction or
        /// Open fails, so callers must check for null. A connection that was created but failed to
        /// open is closed first.
        /// </summary>
        public static OleDbConnection GetConnection()
        {
            OleDbConnection cnn = null;
            try
            {
                System.GC.Collect();
                cnn = new OleDbConnection( Connection );
                cnn.Open();
            }
            catch( Exception exc )
            {
                if ( cnn != null )
                    cnn.Close();

                cnn = null;
                Upgrader.Instance.Log( LogMode.Error, exc.Message ?? "" );
            }

            return cnn;
        }

        public static void SetConnection( string connection )
        {
            DbHelper.Connection = connection;
        }

        /// <summary>
        /// The password part is added only for a non-empty password. "a.mdb" with null gives
        /// "Provider=Microsoft.JET.OlEDB.4.0; Data Source=a.mdb;". With "x" it also ends in "Jet
        /// OLEDB:Database Password=x;".
        /// </summary>
        public static string PrepareConnectionString( string fileName, string password )
        {
            // Jet OLEDB:Database Password=xx;
            return "Provider=Microsoft.JET.OlEDB.4.0; Data Source=" + fileName + ";" + ( null != password && 0 < password.Length ? "Jet OLEDB:Database Password=" + password + ";" : "" );
        }

        #endregion
    }
}
