/*
 * Call proxy; sets the certificate of connection settings.
 */
namespace Ledger;

internal static partial class CertificateValidator
{
    internal static void Invoke(ConnectionSettings settings, string? certificate) => settings.Certificate = certificate;
}
