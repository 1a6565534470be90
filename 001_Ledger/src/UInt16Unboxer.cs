/*
 * Call proxy; unboxes a UInt16 value.
 */
namespace Ledger;

internal static partial class UInt16Unboxer
{
    internal static ushort Unbox(object value) => (ushort)value;
}
