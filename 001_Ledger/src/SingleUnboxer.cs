/*
 * Call proxy; unboxes a Single value.
 */
namespace Ledger;

internal static partial class SingleUnboxer
{
    internal static float Unbox(object value) => (float)value;
}
