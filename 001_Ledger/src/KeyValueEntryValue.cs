/*
 * Call proxy; reads the value of a cell.
 */
namespace Ledger;

internal static partial class KeyValueEntryValue
{
    internal static string Invoke(IKeyValueEntry entry) => entry.Value;
}
