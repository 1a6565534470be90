/*
 * Call proxy; unboxes a UInt32 value.
 */
namespace Ledger;

internal static partial class UInt32Unboxer
{
    internal static uint Unbox(object value) => (uint)value;
}
