// Stand-in for ADOX, the ADO Extensions for DDL and Security (a Windows COM library). It reads the tables
// and columns of the SQLite file behind an OLE DB connection string (see OleDb.cs), and setting a column's
// "Seed" makes that number the next autonumber value of its table. Only the members the upgrader calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;
using Microsoft.Data.Sqlite;

namespace ADOX
{
    public enum DataTypeEnum
    {
        adInteger = 3
    }

    public class Catalog
    {
        private string _connection;

        public object ActiveConnection
        {
            get { return _connection; }
            set { _connection = (string)value; }
        }

        public void let_ActiveConnection(string connection)
        {
            _connection = connection;
        }

        public IEnumerable Tables
        {
            get
            {
                var tables = new List<Table>();
                var con = new OleDbConnection(_connection);
                con.Open();
                try
                {
                    var cmd = new SqliteCommand("SELECT m.name, m.sql, c.name, c.type, c.pk FROM sqlite_master m JOIN pragma_table_info(m.name) c WHERE m.type = 'table'", con.Inner);
                    using (SqliteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            if (tables.Count == 0 || tables[tables.Count - 1].Name != reader.GetString(0))
                                tables.Add(new Table { Name = reader.GetString(0), Columns = new List<Column>() });
                            tables[tables.Count - 1].Columns.Add(new Column(this, reader.GetString(0), reader.GetString(2), reader.GetString(3),
                                reader.GetInt32(4) == 1 && reader.GetString(1).ToUpperInvariant().Contains("AUTOINCREMENT")));
                        }
                    }
                }
                finally
                {
                    con.Close();
                }
                return tables;
            }
        }

        internal void SetSeed(string table, long seed)
        {
            var con = new OleDbConnection(_connection);
            con.Open();
            try
            {
                var cmd = new SqliteCommand("DELETE FROM sqlite_sequence WHERE name = $t; INSERT INTO sqlite_sequence (name, seq) VALUES ($t, $s)", con.Inner);
                cmd.Parameters.AddWithValue("$t", table);
                cmd.Parameters.AddWithValue("$s", seed - 1);
                cmd.ExecuteNonQuery();
            }
            finally
            {
                con.Close();
            }
        }
    }

    public class CatalogClass : Catalog
    {
    }

    public class Table
    {
        public string Name { get; set; }
        public List<Column> Columns { get; set; }
    }

    public class Column
    {
        internal Column(Catalog catalog, string table, string name, string type, bool autoincrement)
        {
            Name = name;
            // Only types containing INT map to adInteger and every other type gives 0, whereas
            // real ADOX reports each column's actual data type.
            Type = type.ToUpperInvariant().Contains("INT") ? DataTypeEnum.adInteger : 0;
            Properties = new Properties(catalog, table, autoincrement);
        }

        public string Name { get; }
        public DataTypeEnum Type { get; }
        public Properties Properties { get; }
    }

    public class Properties
    {
        private readonly Dictionary<string, Property> _items = new Dictionary<string, Property>();

        internal Properties(Catalog catalog, string table, bool autoincrement)
        {
            _items["Autoincrement"] = new Property { Value = autoincrement };
            _items["Seed"] = new Property(value => catalog.SetSeed(table, Convert.ToInt64(value)));
        }

        public Property this[string name]
        {
            get { return _items[name]; }
        }
    }

    public class Property
    {
        private readonly Action<object> _onSet;
        private object _value;

        internal Property(Action<object> onSet = null)
        {
            _onSet = onSet;
        }

        public object Value
        {
            get { return _value; }
            set { _value = value; _onSet?.Invoke(value); }
        }
    }
}
