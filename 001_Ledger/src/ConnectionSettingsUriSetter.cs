/*
 * Call proxy; sets the address of connection settings.
 */
namespace Ledger;

internal static partial class ConnectionSettingsUriSetter
{
    internal static void Invoke(ConnectionSettings settings, string uri) => settings.Uri = uri;
}
