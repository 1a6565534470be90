/*
 * Call proxy; no index arguments, for reading a static property.
 */
namespace Ledger;

internal static partial class EmptyArguments
{
    internal static readonly object[]? Value = null;
}
