using System.Data.Common;
using System.Security;
using System.Threading;
using BelteRia.Domain.Interfaces;

namespace BelteRia.Identity;

/// <summary>
/// Wraps a connection and its connection string; the impersonating form also keeps the realm
/// (domain), user and password of a Windows login. Off Windows there is no logon to impersonate,
/// and the connections are opened with the connection string alone.
/// </summary>
public sealed class ConnectionHandle<TConnection> : IConnection<TConnection> where TConnection : DbConnection
{
    public ConnectionHandle(TConnection connection, string connectionString)
    {
        Connection = connection;
        ConnectionString = connectionString;
    }

    public ConnectionHandle(TConnection connection, string realm, string user, SecureString password, string connectionString)
        : this(connection, connectionString)
    {
        Realm = realm;
        User = user;
        Password = password;
    }

    public TConnection Connection { get; }

    public string ConnectionString { get; }

    public string Realm { get; }

    public string User { get; }

    public SecureString Password { get; }

    public void Open(CancellationToken token) => OpenConnection(Connection, token);

    public void Close() => Connection.Close();

    public void OpenConnection(TConnection connection, CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        connection.Open();
    }

    public bool TestConnection(CancellationToken token)
    {
        try
        {
            Open(token);
            return true;
        }
        catch (DbException)
        {
            return false;
        }
        finally
        {
            Close();
        }
    }
}
