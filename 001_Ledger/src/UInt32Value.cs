/*
 * The uint operand wrapper OperatorEvaluator hands to CheckedArithmetic; From passes the value
 * on as uint, so the call takes the checked uint overload.
 */
namespace Ledger;

internal static partial class UInt32Value
{
    internal static uint From(uint value) => value;
}
