/*
 * Call proxy; unboxes a Int16 value.
 */
namespace Ledger;

internal static partial class Int16Unboxer
{
    internal static short Unbox(object value) => (short)value;
}
