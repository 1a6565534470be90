/*
 * Call proxy; tells whether the first decimal is less or equal.
 */
namespace Ledger;

internal static partial class DecimalLessOrEqual
{
    internal static bool Evaluate(decimal a, decimal b) => a <= b;
}
