/*
 * Call proxy; unboxes a Char value.
 */
namespace Ledger;

internal static partial class CharUnboxer
{
    internal static char Unbox(object value) => (char)value;
}
