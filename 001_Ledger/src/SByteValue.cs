/*
 * The sbyte operand wrapper OperatorEvaluator hands to CheckedArithmetic; From passes the value
 * on as sbyte, so the call takes the checked sbyte overload.
 */
namespace Ledger;

internal static partial class SByteValue
{
    internal static sbyte From(sbyte value) => value;
}
