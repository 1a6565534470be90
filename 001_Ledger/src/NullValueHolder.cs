/*
 * Call proxy; the value of a field that holds nothing.
 */
namespace Ledger;

internal static partial class NullValueHolder
{
    internal static readonly object? Value = null;
}
