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
            get { return new DatabaseCollection(StandInStore.ServerFolder(ConnectionContext.ServerInstance)); }
        }
    }

    public class DatabaseCollection : IEnumerable<Database>
    {
        private readonly List<Database> databases = new List<Database>();

        internal DatabaseCollection(string serverFolder)
        {
            foreach (string name in StandInStore.DatabaseNames(serverFolder))
                databases.Add(new Database(name, System.IO.Path.Combine(serverFolder, name + StandInStore.DatabaseExtension)));
        }

        /// <summary>The database of that name (case ignored), or null if there is none.</summary>
        public Database this[string name]
        {
            get
            {
                if (name == null)
                    return null;
                foreach (Database db in databases)
                    if (string.Equals(db.Name, name, StringComparison.Ordinal))
                        return db;
                foreach (Database db in databases)
                    if (string.Equals(db.Name, name, StringComparison.OrdinalIgnoreCase))
                        return db;
                return null;
            }
        }

        public IEnumerator<Database> GetEnumerator()
        {
            return databases.GetEnumerator();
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
        public TableCollection Tables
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
                return new TableCollection(tables);
            }
        }
    }

    public class TableCollection : IEnumerable<Table>
    {
        private readonly List<Table> tables;

        internal TableCollection(List<Table> tables)
        {
            this.tables = tables;
        }

        public IEnumerator<Table> GetEnumerator()
        {
            return tables.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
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
        // Base type name (plain or [bracketed]), then optional "(a)" or "(a,b)", then the rest
        // (where IDENTITY may stand).
        private static readonly Regex Declared = new Regex(
            @"^\s*(?:\[(?<base>[^\]]+)\]|(?<base>[A-Za-z_][A-Za-z0-9_]*))" +
            @"\s*(?:\(\s*(?<a>[^,()]*?)\s*(?:,\s*(?<b>[^,()]*?)\s*)?\))?(?<rest>.*)$",
            RegexOptions.Singleline);

        private static readonly Regex IdentityWord = new Regex(@"\bIDENTITY\b", RegexOptions.IgnoreCase);

        private static readonly Dictionary<string, SqlDataType> TypeNames = BuildTypeNames();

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
            declared = declared ?? string.Empty;
            Match m = Declared.Match(RestoreBracketedType(declared));
            SqlDataType type;
            if (!m.Success || !TypeNames.TryGetValue(m.Groups["base"].Value.Trim(), out type))
                throw new NotSupportedException(
                    "Column '" + column + "' of table '" + table + "' has type '" + declared +
                    "', which is not a known SQL Server type.");

            identity = IdentityWord.IsMatch(m.Groups["rest"].Value);
            bool hasA = m.Groups["a"].Success && m.Groups["a"].Value.Length > 0;
            bool hasB = m.Groups["b"].Success && m.Groups["b"].Value.Length > 0;
            string a = m.Groups["a"].Value;

            int maximumLength = 0, precision = 0, scale = 0;
            switch (type)
            {
                case SqlDataType.Char:
                case SqlDataType.NChar:
                case SqlDataType.VarChar:
                case SqlDataType.NVarChar:
                case SqlDataType.Binary:
                case SqlDataType.VarBinary:
                    if (hasB)
                        throw BadSize(declared, table, column);
                    if (!hasA)
                        maximumLength = 1; // T-SQL's length when none is declared
                    else if (string.Equals(a, "max", StringComparison.OrdinalIgnoreCase))
                        maximumLength = 0;
                    else
                        maximumLength = Number(a, declared, table, column);
                    break;
                case SqlDataType.Decimal:
                case SqlDataType.Numeric:
                    precision = hasA ? Number(a, declared, table, column) : 18; // T-SQL's defaults
                    scale = hasB ? Number(m.Groups["b"].Value, declared, table, column) : 0;
                    break;
                case SqlDataType.Float:
                    if (hasB)
                        throw BadSize(declared, table, column);
                    precision = hasA ? Number(a, declared, table, column) : 53;
                    break;
                case SqlDataType.Time:
                case SqlDataType.DateTime2:
                case SqlDataType.DateTimeOffset:
                    if (hasB)
                        throw BadSize(declared, table, column);
                    scale = hasA ? Number(a, declared, table, column) : 7;
                    break;
                default:
                    if (hasA || hasB)
                        throw BadSize(declared, table, column);
                    break;
            }
            return new DataType(type, maximumLength, precision, scale);
        }

        /// <summary>
        /// SQLite keeps a type that starts with a [bracketed] name, e.g. "[int] IDENTITY(1,1)",
        /// with its first and last characters cut off ("int] IDENTITY(1,1"). Put them back.
        /// </summary>
        private static string RestoreBracketedType(string declared)
        {
            string text = declared.Trim();
            int close = text.IndexOf(']');
            if (close <= 0 || text.StartsWith("[", StringComparison.Ordinal) ||
                text.IndexOfAny(new[] { '(', ' ', '\t' }, 0, close) >= 0)
                return declared;
            int open = 0, shut = 0;
            foreach (char ch in text)
            {
                if (ch == '(') open++;
                else if (ch == ')') shut++;
            }
            string lost = open > shut ? ")"
                : text.EndsWith("IDENTIT", StringComparison.OrdinalIgnoreCase) ? "Y"
                : string.Empty;
            return "[" + text + lost;
        }

        private static int Number(string text, string declared, string table, string column)
        {
            int value;
            if (!int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out value))
                throw BadSize(declared, table, column);
            return value;
        }

        private static Exception BadSize(string declared, string table, string column)
        {
            return new NotSupportedException(
                "Column '" + column + "' of table '" + table + "' has type '" + declared +
                "', whose size is not valid for that type.");
        }

        private static Dictionary<string, SqlDataType> BuildTypeNames()
        {
            var names = new Dictionary<string, SqlDataType>(StringComparer.OrdinalIgnoreCase);
            foreach (SqlDataType value in Enum.GetValues(typeof(SqlDataType)))
                names[value.ToString()] = value;
            // T-SQL's other spellings of the same types.
            names["integer"] = SqlDataType.Int;
            names["dec"] = SqlDataType.Decimal;
            names["rowversion"] = SqlDataType.Timestamp;
            return names;
        }
    }

    /// <summary>T-SQL type names; ToString() gives the name written into scripts.</summary>
    public enum SqlDataType
    {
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
        VarChar,
        Xml
    }
}
