/*
 * Call proxy; tells whether two dates are equal.
 */
namespace Ledger;

internal static partial class DateTimeEquality
{
    internal static bool Evaluate(System.DateTime a, System.DateTime b) => a == b;
}
