/*
 * The short operand wrapper OperatorEvaluator hands to CheckedArithmetic; From passes the value
 * on as short, so the call takes the checked short overload.
 */
namespace Ledger;

internal static partial class Int16Value
{
    internal static short From(short value) => value;
}
