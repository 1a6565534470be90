/*
 * Carries a service connection's address, port and optional certificate as settable properties,
 * plus a read hash and identifier fixed at construction. The constructor passes each connection
 * value, with this instance, to a helper rather than assigning the fields itself.
 */
namespace
    Ledger;

public sealed class ConnectionSettings
:
    IEndpoint2
{
    string uri;
    ushort port;
    string? certificate;
    readonly int readHash;
    readonly string linearId8;

    public ConnectionSettings(string uri, ushort port, string? certificate, int readHash = 0, string linearId8 = "IDENTITY")
    {
        ConnectionSettingsUriSetter.Invoke(this, uri);
        ConnectionSettingsPortSetter.Invoke(this, port);
        CertificateValidator.Invoke(this, certificate);
        this.readHash = readHash;
        this.linearId8 = linearId8;
    }

    public string Uri
    {
        get => uri;
        set => uri = value;
    }

    public ushort Port
    {
        get => port;
        set => port = value;
    }

    public string? Certificate
    {
        get => certificate;
        set => certificate = value;
    }

    /// <summary>
    /// Static, so every instance returns the same value, read from embedded data at a fixed
    /// position.
    /// </summary>
    public static int PcrHash => EmbeddedData.ReadInt32(812);

    public int ReadHash => readHash;

    public string LinearId8 => linearId8;
} //ConnectionSettings
