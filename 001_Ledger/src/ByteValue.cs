/*
 * The byte operand wrapper OperatorEvaluator hands to CheckedArithmetic; From passes the value
 * on as byte, so the call takes the checked byte overload.
 */
namespace Ledger;

internal static partial class ByteValue
{
    internal static byte From(byte value) => value;
}
