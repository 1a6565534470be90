/*
 * Call proxy; tells whether the first decimal is less.
 */
namespace Ledger;

internal static partial class DecimalLessThan
{
    internal static bool Evaluate(decimal a, decimal b) => a < b;
}
