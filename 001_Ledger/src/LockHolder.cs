/*
 * Call proxy; reads the value of a cell.
 */
namespace Ledger;

internal static partial class LockHolder
{
    internal static string Invoke(IKeyValueEntry entry) => entry.Value;
}
