/*
 * Call proxy; tells whether two decimals differ.
 */
namespace Ledger;

internal static partial class DecimalNotEqual
{
    internal static bool Evaluate(decimal a, decimal b) => a != b;
}
