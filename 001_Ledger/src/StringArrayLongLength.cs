/*
 * Call proxy; counts the parts of a split name.
 */
namespace Ledger;

internal static partial class StringArrayLongLength
{
    internal static long Count(string[] parts) => parts.LongLength;
}
