// Stand-in for System.Data.OleDb over the Jet engine (Windows only). The file that "Data Source" names is
// a SQLite file, reached through Microsoft.Data.Sqlite; its database password is SQLite3MC's encryption key.
// Only the members the upgrader calls, and the Jet SQL it sends, are handled.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        private readonly string _file;
        private readonly string _password;
        private string _current;

        internal SqliteConnection Inner { get; private set; }

        public OleDbConnection(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            _file = builder.TryGetValue("Data Source", out object file) ? Convert.ToString(file) : null;
            _password = builder.TryGetValue("Jet OLEDB:Database Password", out object pwd) ? Convert.ToString(pwd) : "";
        }

        /// <summary>
        /// In this stub a missing file throws FileNotFoundException and a wrong password throws
        /// InvalidOperationException, whereas OleDbConnection raises OleDbException for both. The
        /// stub also reopens a connection that is already open, where OleDbConnection throws
        /// InvalidOperationException.
        /// </summary>
        public void Open()
        {
            if (!File.Exists(_file))
                throw new FileNotFoundException("Could not find file '" + _file + "'.");
            // as in Jet, the password counts only where the file has one
            foreach (string password in new[] { "", _password })
            {
                // no pooling: the upgrader deletes and replaces files that it opened before
                Inner = new SqliteConnection(new SqliteConnectionStringBuilder
                {
                    DataSource = _file, Password = password, Mode = SqliteOpenMode.ReadWrite, Pooling = false
                }.ToString());
                try
                {
                    Inner.Open();
                    new SqliteCommand("SELECT COUNT(*) FROM sqlite_master", Inner).ExecuteScalar();
                    _current = password;
                    return;
                }
                catch (SqliteException)
                {
                    Close();
                }
            }
            throw new InvalidOperationException("Not a valid password.");
        }

        public void Close()
        {
            Inner?.Dispose();
            Inner = null;
        }

        public OleDbCommand CreateCommand()
        {
            return new OleDbCommand(null, this);
        }

        /// <summary>
        /// In this stub, calling this on a connection that is not open throws
        /// NullReferenceException because Inner is null; OleDbConnection throws
        /// InvalidOperationException instead.
        /// </summary>
        public OleDbTransaction BeginTransaction()
        {
            return new OleDbTransaction(Inner.BeginTransaction());
        }

        // ALTER DATABASE PASSWORD newpwd oldpwd, where NULL is no password
        internal bool AlterPassword(string sql)
        {
            Match m = Regex.Match(sql, @"^\s*ALTER\s+DATABASE\s+PASSWORD\s+(\[[^\]]*\]|\S+)\s+(\[[^\]]*\]|\S+)\s*;?\s*$", RegexOptions.IgnoreCase);
            if (!m.Success)
                return false;
            // A wrong old password throws InvalidOperationException in this stub, whereas OleDb
            // raises OleDbException.
            if (PasswordWord(m.Groups[2].Value) != _current)
                throw new InvalidOperationException("Not a valid password.");
            new SqliteCommand("PRAGMA rekey = '" + PasswordWord(m.Groups[1].Value).Replace("'", "''") + "'", Inner).ExecuteNonQuery();
            return true;
        }

        private static string PasswordWord(string word)
        {
            return word.Equals("NULL", StringComparison.OrdinalIgnoreCase) ? "" : word.Trim('[', ']');
        }
    }

    public class OleDbTransaction
    {
        internal SqliteTransaction Inner { get; }

        internal OleDbTransaction(SqliteTransaction inner)
        {
            Inner = inner;
        }

        public void Commit()
        {
            Inner.Commit();
        }

        public void Rollback()
        {
            Inner.Rollback();
        }
    }

    public class OleDbParameter
    {
        public string ParameterName { get; set; }
        public object Value { get; set; }
        public DbType DbType { get; set; }
    }

    public class OleDbParameterCollection : List<OleDbParameter>
    {
    }

    public class OleDbCommand
    {
        private readonly OleDbConnection _connection;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            _connection = connection;
        }

        public string CommandText { get; set; }
        public OleDbTransaction Transaction { get; set; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public OleDbParameter CreateParameter()
        {
            return new OleDbParameter();
        }

        public int ExecuteNonQuery()
        {
            return _connection.AlterPassword(CommandText) ? 0 : Prepare().ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            return Prepare().ExecuteScalar();
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(Prepare().ExecuteReader());
        }

        private SqliteCommand Prepare()
        {
            SqliteCommand command = _connection.Inner.CreateCommand();
            command.CommandText = ToSqlite(CommandText);
            command.Transaction = Transaction?.Inner;
            foreach (OleDbParameter p in Parameters)
            {
                command.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value ?? DBNull.Value) { DbType = p.DbType });
            }
            return command;
        }

        // Jet SQL to SQLite: @@IDENTITY, DELETE * FROM, and True/False (-1/0) outside string literals
        internal static string ToSqlite(string sql)
        {
            sql = Regex.Replace(sql, @"^\s*SELECT\s+@@IDENTITY\s*$", "SELECT last_insert_rowid()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"^\s*DELETE\s+\*\s+FROM\b", "DELETE FROM", RegexOptions.IgnoreCase);
            var result = new StringBuilder();
            foreach (Match part in Regex.Matches(sql, @"'(?:[^']|'')*'?|[^']+"))
            {
                result.Append(part.Value.StartsWith("'") ? part.Value
                    : Regex.Replace(part.Value, @"\b(True|False)\b", w => w.Value.Equals("True", StringComparison.OrdinalIgnoreCase) ? "-1" : "0", RegexOptions.IgnoreCase));
            }
            return result.ToString();
        }
    }

    public class OleDbDataReader
    {
        private readonly SqliteDataReader _reader;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            _reader = reader;
        }

        public object this[string name]
        {
            get
            {
                int i = _reader.GetOrdinal(name);
                if (_reader.IsDBNull(i))
                    return DBNull.Value;
                // as Jet, dates come back as DateTime (the text read under the invariant culture)
                if (string.Equals(_reader.GetDataTypeName(i), "DATETIME", StringComparison.OrdinalIgnoreCase))
                    return _reader.GetDateTime(i);
                return string.Equals(_reader.GetDataTypeName(i), "GUID", StringComparison.OrdinalIgnoreCase) ? _reader.GetGuid(i) : _reader.GetValue(i);
            }
        }

        public bool Read()
        {
            return _reader.Read();
        }

        public void Close()
        {
            _reader.Close();
        }
    }
}
