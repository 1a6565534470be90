/*
 * The port a bootstrap profile listens on, with an optional certificate and key.
 */
namespace Ledger;

public sealed partial class ServiceEndpoint : ICertificateSettings
{
    public ServiceEndpoint(ushort port, string? certificate, string? certificateKey, int readHash = 0, string linearId8 = "IDENTITY")
    {
        Port = port;
        Certificate = certificate;
        CertificateKey = certificateKey;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public ushort Port { get; set; }

    public string? Certificate { get; set; }

    public string? CertificateKey { get; set; }

    public int ReadHash { get; }

    public string LinearId8 { get; }
}
