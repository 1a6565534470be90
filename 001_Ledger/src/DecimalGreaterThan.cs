/*
 * Call proxy; tells whether the first decimal is greater.
 */
namespace Ledger;

internal static partial class DecimalGreaterThan
{
    internal static bool Evaluate(decimal a, decimal b) => a > b;
}
