/*
 * Call proxy; reads the key (object code) of a cell.
 */
namespace Ledger;

internal static partial class KeyValueEntryKey
{
    internal static int Invoke(IKeyValueEntry entry) => entry.Key;
}
