/*
 * Call proxy; tells whether two decimals are equal.
 */
namespace Ledger;

internal static partial class DecimalEquality
{
    internal static bool Evaluate(decimal a, decimal b) => a == b;
}
