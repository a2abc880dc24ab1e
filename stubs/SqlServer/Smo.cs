// Stand-in for SQL Server and its management library SMO, backed by SQLite files.
// Namespace Microsoft.SqlServer.Management.Smo: servers, databases, tables and columns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.Management.Common;
using Mono.Data.Sqlite;

namespace Microsoft.SqlServer.Management.Smo
{
    public static class SmoApplication
    {
        /// <summary>One row per server folder in the data folder, in a Name column.</summary>
        public static DataTable EnumAvailableSqlServers(bool localOnly)
        {
            // The localOnly argument is ignored and only a Name column is filled; SMO's
            // EnumAvailableSqlServers also gives columns such as Server, Instance, IsClustered,
            // Version and IsLocal.
            var table = new DataTable("SqlServers");
            table.Locale = CultureInfo.InvariantCulture;
            table.Columns.Add("Name", typeof(string));
            foreach (string name in StandInStore.ServerNames())
                table.Rows.Add(name);
            return table;
        }
    }

    public class Server
    {
        public Server(ServerConnection serverConnection)
        {
            if (serverConnection == null)
                throw new ArgumentNullException("serverConnection");
            ConnectionContext = serverConnection;
        }

        public ServerConnection ConnectionContext { get; private set; }

        /// <summary>The databases as they are now; throws if the server can't be reached.</summary>
        public DatabaseCollection Databases
        {
            // Each read builds a new collection from the folder, so databases added since then
            // appear at once; SMO keeps the loaded collection until it is refreshed.
            get { return new DatabaseCollection(StandInStore.ServerFolder(ConnectionContext.ServerInstance)); }
        }
    }

    public class DatabaseCollection : IEnumerable<Database>
    {
        private readonly string serverFolder;

        internal DatabaseCollection(string serverFolder)
        {
            this.serverFolder = serverFolder;
        }

        /// <summary>The database of that name (case ignored), or null if there is none.</summary>
        public Database this[string name]
        {
            get
            {
                string file = StandInStore.DatabaseFile(serverFolder, name);
                return file == null ? null : new Database(System.IO.Path.GetFileNameWithoutExtension(file), file);
            }
        }

        /// <summary>The server folder's databases, listed when enumerated.</summary>
        public IEnumerator<Database> GetEnumerator()
        {
            foreach (string name in StandInStore.DatabaseNames(serverFolder))
                yield return new Database(name, System.IO.Path.Combine(serverFolder, name + StandInStore.DatabaseExtension));
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Database
    {
        private readonly string file;

        internal Database(string name, string file)
        {
            Name = name;
            this.file = file;
        }

        public string Name { get; private set; }

        /// <summary>The file's own tables (SQLite's internal ones left out), sorted by name.</summary>
        public IEnumerable<Table> Tables
        {
            get
            {
                var tables = new List<Table>();
                using (SqliteConnection connection = StandInStore.Open(file))
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText =
                        "SELECT name FROM sqlite_master WHERE type = @type AND name NOT LIKE @internal ESCAPE '\\' " +
                        "ORDER BY name COLLATE NOCASE, name";
                    command.Parameters.AddWithValue("@type", "table");
                    command.Parameters.AddWithValue("@internal", "sqlite\\_%");
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                            tables.Add(new Table(reader.GetString(0), file));
                    }
                }
                return tables;
            }
        }
    }

    public class Table
    {
        private readonly string file;
        private ColumnCollection columns;

        internal Table(string name, string file)
        {
            Name = name;
            this.file = file;
        }

        public string Name { get; private set; }

        /// <summary>The columns in column order, read from SQLite's catalogue on first use.</summary>
        public ColumnCollection Columns
        {
            get
            {
                if (columns == null)
                    columns = ReadColumns();
                return columns;
            }
        }

        private ColumnCollection ReadColumns()
        {
            var list = new List<Column>();
            using (SqliteConnection connection = StandInStore.Open(file))
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT name, type, pk FROM pragma_table_info(@t) ORDER BY cid";
                command.Parameters.AddWithValue("@t", Name);
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string name = reader.GetString(0);
                        string declared = reader.IsDBNull(1) ? string.Empty : reader.GetString(1);
                        bool inPrimaryKey = !reader.IsDBNull(2) && Convert.ToInt64(reader.GetValue(2)) > 0;
                        bool identity;
                        DataType type = DataType.Parse(declared, Name, name, out identity);
                        list.Add(new Column(name, inPrimaryKey, identity, type));
                    }
                }
            }
            return new ColumnCollection(list);
        }
    }

    public class ColumnCollection : IEnumerable<Column>
    {
        private readonly List<Column> columns;

        internal ColumnCollection(List<Column> columns)
        {
            this.columns = columns;
        }

        public IEnumerator<Column> GetEnumerator()
        {
            return columns.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Column
    {
        internal Column(string name, bool inPrimaryKey, bool identity, DataType dataType)
        {
            Name = name;
            InPrimaryKey = inPrimaryKey;
            Identity = identity;
            DataType = dataType;
        }

        public string Name { get; private set; }

        public bool InPrimaryKey { get; private set; }

        public bool Identity { get; private set; }

        public DataType DataType { get; private set; }
    }

    public class DataType
    {
        // Type name, then optional "(a)" or "(a,b)", then the rest (where IDENTITY may stand).
        private static readonly Regex Declared = new Regex(
            @"^\s*(?<base>[A-Za-z]+)\s*(?:\(\s*(?<a>\w*)\s*(?:,\s*(?<b>\d*)\s*)?\))?(?<rest>.*)$",
            RegexOptions.Singleline);

        private static readonly Regex IdentityWord = new Regex(@"\bIDENTITY\b", RegexOptions.IgnoreCase);

        private DataType(SqlDataType sqlDataType, int maximumLength, int numericPrecision, int numericScale)
        {
            SqlDataType = sqlDataType;
            MaximumLength = maximumLength;
            NumericPrecision = numericPrecision;
            NumericScale = numericScale;
        }

        public SqlDataType SqlDataType { get; private set; }

        /// <summary>Length of character and binary types; 0 for (max).</summary>
        public int MaximumLength { get; private set; }

        public int NumericPrecision { get; private set; }

        public int NumericScale { get; private set; }

        /// <summary>Reads a T-SQL type as SQLite keeps it declared, e.g. "nvarchar(50)".</summary>
        internal static DataType Parse(string declared, string table, string column, out bool identity)
        {
            Match m = Declared.Match(declared);
            SqlDataType type;
            if (!m.Success || !Enum.TryParse(m.Groups["base"].Value, true, out type))
                throw new NotSupportedException(
                    "Column '" + column + "' of table '" + table + "' has type '" + declared +
                    "', which is not a known SQL Server type.");

            // As in SMO, a (max) size gives the type's own Max kind, e.g. nvarchar(max) is NVarCharMax.
            SqlDataType maxType;
            if (m.Groups["a"].Value.Equals("max", StringComparison.OrdinalIgnoreCase) && Enum.TryParse(type + "Max", out maxType))
                type = maxType;

            identity = IdentityWord.IsMatch(m.Groups["rest"].Value);
            int first = Number(m.Groups["a"].Value), second = Number(m.Groups["b"].Value);
            bool numeric = type == SqlDataType.Decimal || type == SqlDataType.Numeric;
            return new DataType(type, numeric ? 0 : first, numeric ? first : 0, numeric ? second : 0);
        }

        // An empty size or (max) reads as 0.
        private static int Number(string text)
        {
            int value;
            int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out value);
            return value;
        }
    }

    /// <summary>T-SQL type names; ToString() gives the name written into scripts.</summary>
    public enum SqlDataType
    {
        /// <summary>
        /// This stub lists fewer types than SMO, whose SqlDataType also has members such as None,
        /// SysName and UserDefinedDataType, so the numeric values of these members differ from
        /// SMO's.
        /// </summary>
        BigInt,
        Binary,
        Bit,
        Char,
        Date,
        DateTime,
        DateTime2,
        DateTimeOffset,
        Decimal,
        Float,
        Image,
        Int,
        Money,
        NChar,
        NText,
        Numeric,
        NVarChar,
        NVarCharMax,
        Real,
        SmallDateTime,
        SmallInt,
        SmallMoney,
        Text,
        Time,
        Timestamp,
        TinyInt,
        UniqueIdentifier,
        VarBinary,
        VarBinaryMax,
        VarChar,
        VarCharMax,
        Xml
    }
}
