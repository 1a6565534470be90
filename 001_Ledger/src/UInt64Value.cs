/*
 * The ulong operand wrapper OperatorEvaluator hands to CheckedArithmetic; From passes the value
 * on as ulong, so the call takes the checked ulong overload.
 */
namespace Ledger;

internal static partial class UInt64Value
{
    internal static ulong From(ulong value) => value;
}
