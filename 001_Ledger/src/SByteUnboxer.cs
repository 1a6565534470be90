/*
 * Call proxy; unboxes a SByte value.
 */
namespace Ledger;

internal static partial class SByteUnboxer
{
    internal static sbyte Unbox(object value) => (sbyte)value;
}
