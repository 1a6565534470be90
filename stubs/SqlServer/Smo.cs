// Stand-in, not SQL Server Management Objects: only the Smo.Server, Database, Table, Column,
// ForeignKey and data type members that 002_App calls, read from a PostgreSQL catalog
// (pg_database, information_schema, pg_constraint) through Npgsql. A PostgreSQL domain stands for
// a user-defined data type.
using System.Collections;
using System.Collections.ObjectModel;
using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Smo;
using Npgsql;

namespace Microsoft.SqlServer.Management.Common
{
    public sealed class ServerConnection
    {
        public ServerConnection(SqlConnection connection) => Connection = connection;

        internal SqlConnection Connection { get; }
    }
}

namespace Microsoft.SqlServer.Management.Smo
{
    using Microsoft.SqlServer.Management.Common;

    /// <summary>
    /// Own numbering of the stand-in: the members BaseDataType has come first, in its order, as
    /// SqlSchemaReader casts one to the other.
    /// </summary>
    public enum SqlDataType
    {
        BigInt, Char, DateTime, Decimal, Float, Int, NVarChar, Real, SmallInt, TinyInt, UniqueIdentifier, VarBinary, Time,
        DateTimeOffset, None, Binary, Bit, Image, Money, NChar, NText, NVarCharMax, SmallDateTime, SmallMoney, Text,
        Timestamp, UserDefinedDataType, UserDefinedType, VarBinaryMax, VarChar, VarCharMax, Variant, Xml, SysName,
        Numeric, Date, DateTime2, UserDefinedTableType, HierarchyId, Geometry, Geography
    }

    /// <summary>
    /// Named items, enumerable and looked up by name.
    /// </summary>
    public class SmoCollection<T> : IEnumerable
    {
        private readonly Func<T, string> _name;
        private readonly Lazy<List<T>> _items;

        internal SmoCollection(Func<IEnumerable<T>> load, Func<T, string> name)
        {
            _items = new Lazy<List<T>>(() => load().ToList());
            _name = name;
        }

        public int Count => _items.Value.Count;

        public T this[string name] => _items.Value.FirstOrDefault(item => _name(item) == name);

        public IEnumerator GetEnumerator() => _items.Value.GetEnumerator();
    }

    public sealed class Server
    {
        public Server(ServerConnection connection)
        {
            var builder = new SqlConnectionStringBuilder(connection.Connection.ConnectionString);
            Databases = new SmoCollection<Database>(
                () => Catalog.Query(connection.Connection.Inner, "SELECT datname FROM pg_database WHERE datallowconn AND NOT datistemplate ORDER BY datname", null)
                             .Select(row => new Database((string)row[0], builder)),
                database => database.Name);
        }

        public SmoCollection<Database> Databases { get; }
    }

    public sealed class Database
    {
        internal Database(string name, SqlConnectionStringBuilder server)
        {
            Name = name;
            var builder = new SqlConnectionStringBuilder(server.ConnectionString) { InitialCatalog = name };
            ConnectionString = builder.ToNpgsql();
            Tables = new SmoCollection<Table>(
                () => Catalog.Query(ConnectionString, "SELECT table_schema, table_name FROM information_schema.tables WHERE table_type = 'BASE TABLE' AND table_schema NOT IN ('pg_catalog', 'information_schema') ORDER BY 1, 2", null)
                             .Select(row => new Table(this, (string)row[0], (string)row[1])),
                table => table.Name);
            UserDefinedDataTypes = new SmoCollection<UserDefinedDataType>(
                () => Catalog.Query(ConnectionString, "SELECT domain_name, data_type FROM information_schema.domains WHERE domain_schema NOT IN ('pg_catalog', 'information_schema')", null)
                             .Select(row => new UserDefinedDataType((string)row[0], (string)row[1])),
                type => type.Name);
        }

        internal string ConnectionString { get; }

        public string Name { get; }

        /// <summary>
        /// The maintenance database "postgres" stands for SQL Server's system databases.
        /// </summary>
        public bool IsSystemObject => Name == "postgres";

        public SmoCollection<Table> Tables { get; }

        public SmoCollection<UserDefinedDataType> UserDefinedDataTypes { get; }
    }

    public sealed class UserDefinedDataType
    {
        internal UserDefinedDataType(string name, string systemType)
        {
            Name = name;
            SystemType = systemType;
        }

        public string Name { get; }

        public string SystemType { get; }
    }

    public sealed class Table
    {
        internal Table(Database parent, string schema, string name)
        {
            Parent = parent;
            Schema = schema;
            Name = name;
            var table = new Dictionary<string, object> { ["s"] = schema, ["t"] = name };
            var keys = new Lazy<List<object[]>>(() => Catalog.Query(parent.ConnectionString,
                "SELECT con.contype::text, con.conname, kcl.attname, rns.nspname, rcl.relname, rat.attname FROM pg_constraint con " +
                "JOIN pg_class cl ON cl.oid = con.conrelid JOIN pg_namespace ns ON ns.oid = cl.relnamespace " +
                "CROSS JOIN LATERAL unnest(con.conkey) WITH ORDINALITY AS k(attnum, n) " +
                "JOIN pg_attribute kcl ON kcl.attrelid = con.conrelid AND kcl.attnum = k.attnum " +
                "LEFT JOIN pg_class rcl ON rcl.oid = con.confrelid LEFT JOIN pg_namespace rns ON rns.oid = rcl.relnamespace " +
                "LEFT JOIN pg_attribute rat ON rat.attrelid = con.confrelid AND rat.attnum = con.confkey[k.n] " +
                "WHERE con.contype IN ('p', 'f') AND ns.nspname = @s AND cl.relname = @t ORDER BY con.conname, k.n", table).ToList());
            Columns = new SmoCollection<Column>(
                () => Catalog.Query(parent.ConnectionString,
                    "SELECT column_name, data_type, domain_name, character_maximum_length, numeric_precision, numeric_scale, is_nullable = 'YES', " +
                    "is_identity = 'YES' OR coalesce(column_default, '') LIKE 'nextval(%', column_default FROM information_schema.columns " +
                    "WHERE table_schema = @s AND table_name = @t ORDER BY ordinal_position", table)
                    .Select(row => new Column(this, row, keys.Value)),
                column => column.Name);
            ForeignKeys = new SmoCollection<ForeignKey>(
                () => keys.Value.Where(key => (string)key[0] == "f").GroupBy(key => (string)key[1])
                                .Select(key => new ForeignKey(key.Key, (string)key.First()[3], (string)key.First()[4],
                                                              key.Select(k => new ForeignKeyColumn((string)k[2], (string)k[5])))),
                key => key.Name);
        }

        public Database Parent { get; }

        public string Schema { get; }

        public string Name { get; }

        public SmoCollection<Column> Columns { get; }

        public SmoCollection<ForeignKey> ForeignKeys { get; }

        public override string ToString() => $"{Schema}.{Name}";
    }

    public sealed class Column
    {
        internal Column(Table parent, object[] row, List<object[]> keys)
        {
            Parent = parent;
            Name = (string)row[0];
            DataType = new DataType((string)row[1], row[2] as string, Convert.ToInt32(row[3] ?? 0), Convert.ToInt32(row[4] ?? 0), Convert.ToInt32(row[5] ?? 0));
            Nullable = (bool)row[6];
            Identity = (bool)row[7];
            Default = row[8] as string;
            InPrimaryKey = keys.Any(key => (string)key[0] == "p" && (string)key[2] == Name);
            IsForeignKey = keys.Any(key => (string)key[0] == "f" && (string)key[2] == Name);
        }

        public Table Parent { get; }

        public string Name { get; }

        public DataType DataType { get; }

        public bool Nullable { get; }

        public bool Identity { get; }

        public bool InPrimaryKey { get; }

        public bool IsForeignKey { get; }

        /// <summary>
        /// Default expression, or null.
        /// </summary>
        public string Default { get; }
    }

    public sealed class DataType
    {
        private readonly string _domain;

        internal DataType(string type, string domain, int length, int precision, int scale)
        {
            _domain = domain;
            NumericPrecision = precision;
            NumericScale = scale;
            (SqlDataType, MaximumLength) = domain is not null ? (SqlDataType.UserDefinedDataType, length) : type switch
            {
                "integer" => (SqlDataType.Int, 4),
                "bigint" => (SqlDataType.BigInt, 8),
                "smallint" => (SqlDataType.SmallInt, 2),
                "boolean" => (SqlDataType.Bit, 1),
                "numeric" => (SqlDataType.Decimal, 17),
                "real" => (SqlDataType.Real, 4),
                "double precision" => (SqlDataType.Float, 8),
                "money" => (SqlDataType.Money, 8),
                "character varying" => length == 0 ? (SqlDataType.NVarCharMax, -1) : (SqlDataType.NVarChar, length),
                "character" => (SqlDataType.NChar, length),
                "text" => (SqlDataType.NVarCharMax, -1),
                "date" => (SqlDataType.Date, 3),
                "time without time zone" => (SqlDataType.Time, 5),
                "timestamp without time zone" => (SqlDataType.DateTime2, 8),
                "timestamp with time zone" => (SqlDataType.DateTimeOffset, 10),
                "uuid" => (SqlDataType.UniqueIdentifier, 16),
                "bytea" => (SqlDataType.VarBinaryMax, -1),
                "xml" => (SqlDataType.Xml, -1),
                _ => (SqlDataType.Variant, 0)
            };
        }

        public SqlDataType SqlDataType { get; }

        public string Name => _domain ?? SqlDataType.ToString();

        public int MaximumLength { get; }

        public int NumericPrecision { get; }

        public int NumericScale { get; }

        public override string ToString() => Name;
    }

    public sealed class ForeignKey
    {
        internal ForeignKey(string name, string referencedTableSchema, string referencedTable, IEnumerable<ForeignKeyColumn> columns)
        {
            Name = name;
            ReferencedTableSchema = referencedTableSchema;
            ReferencedTable = referencedTable;
            Columns = new Collection<ForeignKeyColumn>(columns.ToList());
        }

        public string Name { get; }

        public string ReferencedTableSchema { get; }

        public string ReferencedTable { get; }

        public Collection<ForeignKeyColumn> Columns { get; }
    }

    public sealed class ForeignKeyColumn
    {
        internal ForeignKeyColumn(string name, string referencedColumn)
        {
            Name = name;
            ReferencedColumn = referencedColumn;
        }

        public string Name { get; }

        public string ReferencedColumn { get; }
    }

    /// <summary>
    /// Runs one catalog query, on the given open connection or on a new one to a database.
    /// </summary>
    internal static class Catalog
    {
        internal static List<object[]> Query(string connectionString, string sql, Dictionary<string, object> parameters)
        {
            using var connection = new NpgsqlConnection(connectionString);
            connection.Open();
            return Query(connection, sql, parameters);
        }

        internal static List<object[]> Query(NpgsqlConnection connection, string sql, Dictionary<string, object> parameters)
        {
            using var command = new NpgsqlCommand(sql, connection);
            foreach (var parameter in parameters ?? new Dictionary<string, object>())
                command.Parameters.AddWithValue(parameter.Key, parameter.Value);
            using var reader = command.ExecuteReader();
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row.Select(value => value is DBNull ? null : value).ToArray());
            }
            return rows;
        }
    }
}
