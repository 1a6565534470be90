/*
 * The int operand wrapper OperatorEvaluator hands to CheckedArithmetic; From passes the value
 * on as int, so the call takes the checked int overload.
 */
namespace Ledger;

internal static partial class Int32Value
{
    internal static int From(int value) => value;
}
