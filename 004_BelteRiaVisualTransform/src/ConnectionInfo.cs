using System.Security;

namespace BelteRia.Visual.Transform;

/// <summary>
/// Source connection chosen in the Connect dialog; Identify hands its parts to ITransform.GetStructures.
/// </summary>
public sealed class ConnectionInfo
{
    public ConnectionInfo(string initialSource, string userId, SecureString password, bool impersonate)
    {
        InitialSource = initialSource;
        UserId = userId;
        Password = password;
        Impersonate = impersonate;
    }

    /// <summary>
    /// Connection string of the server.
    /// </summary>
    public string InitialSource { get; }

    public string UserId { get; }

    public SecureString Password { get; }

    public bool Impersonate { get; }
}
