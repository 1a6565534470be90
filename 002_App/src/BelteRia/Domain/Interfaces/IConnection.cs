using System.Data.Common;
using System.Threading;

namespace BelteRia.Domain.Interfaces;

/// <summary>
/// A database connection together with the login it is opened under.
/// </summary>
public interface IConnection<TConnection> where TConnection : DbConnection
{
    TConnection Connection { get; }

    string ConnectionString { get; }

    void Open(CancellationToken token);

    void Close();

    /// <summary>
    /// Opens another connection under the same login.
    /// </summary>
    void OpenConnection(TConnection connection, CancellationToken token);

    /// <summary>
    /// True when a connection with this login opens; it is closed again.
    /// </summary>
    bool TestConnection(CancellationToken token);
}
