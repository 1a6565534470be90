/*
 * Call proxy; sets the port of connection settings.
 */
namespace Ledger;

internal static partial class TooltipDefaults
{
    internal static void Invoke(ConnectionSettings settings, ushort port) => settings.Port = port;
}
