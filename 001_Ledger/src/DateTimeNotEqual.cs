/*
 * Call proxy; tells whether two dates differ.
 */
namespace Ledger;

internal static partial class DateTimeNotEqual
{
    internal static bool Evaluate(System.DateTime a, System.DateTime b) => a != b;
}
