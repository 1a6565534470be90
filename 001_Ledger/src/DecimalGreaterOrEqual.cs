/*
 * Call proxy; tells whether the first decimal is greater or equal.
 */
namespace Ledger;

internal static partial class DecimalGreaterOrEqual
{
    internal static bool Evaluate(decimal a, decimal b) => a >= b;
}
