/*
 * Call proxy; unboxes a UInt64 value.
 */
namespace Ledger;

internal static partial class UInt64Unboxer
{
    internal static ulong Unbox(object value) => (ulong)value;
}
