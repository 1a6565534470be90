/*
 * Call proxy; unboxes a DateTime value.
 */
namespace Ledger;

internal static partial class DateTimeUnboxer
{
    internal static System.DateTime Unbox(object value) => (System.DateTime)value;
}
