// Stand-in, not the SQL Server client: only the Microsoft.Data.SqlClient members that 002_App
// calls (connection, its string builder, command), handing the work on to a PostgreSQL server
// through Npgsql. "Data Source" is host[,port]; "Initial Catalog" is the PostgreSQL database.
using System.Data;
using System.Data.Common;
using Npgsql;

namespace Microsoft.Data.SqlClient;

public sealed class SqlConnectionStringBuilder : DbConnectionStringBuilder
{
    public SqlConnectionStringBuilder() { }

    public SqlConnectionStringBuilder(string connectionString) => ConnectionString = connectionString;

    public string DataSource { get => Get("Data Source"); set => this["Data Source"] = value; }

    public string InitialCatalog { get => Get("Initial Catalog"); set => this["Initial Catalog"] = value; }

    public string UserID { get => Get("User ID"); set => this["User ID"] = value; }

    public string Password { get => Get("Password"); set => this["Password"] = value; }

    public bool IntegratedSecurity
    {
        get => string.Equals(Get("Integrated Security"), "true", StringComparison.OrdinalIgnoreCase);
        set => this["Integrated Security"] = value;
    }

    private string Get(string key) => TryGetValue(key, out var value) ? Convert.ToString(value) ?? "" : "";

    /// <summary>
    /// The same connection in Npgsql's terms.
    /// </summary>
    internal string ToNpgsql()
    {
        var parts = DataSource.Split(',');
        var npgsql = new NpgsqlConnectionStringBuilder
        {
            Host = parts[0].Trim(),
            Database = InitialCatalog.Length == 0 ? "postgres" : InitialCatalog,
            Username = UserID,
            Password = Password,
            IntegratedSecurity = IntegratedSecurity,
            Pooling = false
        };
        if (parts.Length > 1)
            npgsql.Port = int.Parse(parts[1].Trim());
        return npgsql.ConnectionString;
    }
}

public sealed class SqlConnection : DbConnection
{
    private string _connectionString;
    private NpgsqlConnection _inner;

    public SqlConnection(string connectionString) => ConnectionString = connectionString;

    internal NpgsqlConnection Inner => _inner;

    public override string ConnectionString
    {
        get => _connectionString;
        set
        {
            _connectionString = value;
            _inner = new NpgsqlConnection(new SqlConnectionStringBuilder(value).ToNpgsql());
        }
    }

    public override string Database => _inner.Database;

    public override string DataSource => new SqlConnectionStringBuilder(_connectionString).DataSource;

    public override string ServerVersion => _inner.ServerVersion;

    public override ConnectionState State => _inner.State;

    public override void ChangeDatabase(string databaseName) => _inner.ChangeDatabase(databaseName);

    public override void Open() => _inner.Open();

    public override Task OpenAsync(CancellationToken cancellationToken) => _inner.OpenAsync(cancellationToken);

    public override void Close() => _inner.Close();

    protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => _inner.BeginTransaction(isolationLevel);

    protected override DbCommand CreateDbCommand() => _inner.CreateCommand();

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            _inner.Dispose();
        base.Dispose(disposing);
    }
}

public sealed class SqlCommand : IDisposable
{
    private readonly NpgsqlCommand _inner;

    public SqlCommand(string commandText, SqlConnection connection) => _inner = new NpgsqlCommand(commandText, connection.Inner);

    public DbDataReader ExecuteReader() => _inner.ExecuteReader();

    public void Dispose() => _inner.Dispose();
}
