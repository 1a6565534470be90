/*
 * Call proxy; unboxes a Byte value.
 */
namespace Ledger;

internal static partial class ByteUnboxer
{
    internal static byte Unbox(object value) => (byte)value;
}
