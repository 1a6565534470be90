/*
 * The ushort operand wrapper OperatorEvaluator hands to CheckedArithmetic; From passes the value
 * on as ushort, so the call takes the checked ushort overload.
 */
namespace Ledger;

internal static partial class UInt16Value
{
    internal static ushort From(ushort value) => value;
}
