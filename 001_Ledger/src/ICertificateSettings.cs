/*
 * Holds a port with optional certificate and key strings, plus identity.
 */
namespace Ledger;

public interface ICertificateSettings
{
	/// <summary>
	/// The unsigned 16-bit type limits ports to 0 through 65535.
	/// </summary>
	ushort Port { get; set; }

	string? Certificate { get; set; }

	string? CertificateKey { get; set; }

	int ReadHash { get; }

	string LinearId8 { get; }
}
