/*
 * Call proxy; makes an array of connection settings.
 */
namespace Ledger;

internal static partial class ConnectionSettingsArrayFactory
{
    internal static ConnectionSettings[] Create(int length) => new ConnectionSettings[length];
}
