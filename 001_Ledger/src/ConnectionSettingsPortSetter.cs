/*
 * Call proxy; sets the port of connection settings.
 */
namespace Ledger;

internal static partial class ConnectionSettingsPortSetter
{
    internal static void Invoke(ConnectionSettings settings, ushort port) => settings.Port = port;
}
