/*
 * The long operand wrapper OperatorEvaluator hands to CheckedArithmetic; From passes the value
 * on as long, so the call takes the checked long overload.
 */
namespace Ledger;

internal static partial class Int64Value
{
    internal static long From(long value) => value;
}
