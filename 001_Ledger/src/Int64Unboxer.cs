/*
 * Call proxy; unboxes a Int64 value.
 */
namespace Ledger;

internal static partial class Int64Unboxer
{
    internal static long Unbox(object value) => (long)value;
}
