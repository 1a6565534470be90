/*
 * Call proxy; unboxes a Boolean value.
 */
namespace Ledger;

internal static partial class BooleanUnboxer
{
    internal static bool Unbox(object value) => (bool)value;
}
