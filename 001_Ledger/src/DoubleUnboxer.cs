/*
 * Call proxy; unboxes a Double value.
 */
namespace Ledger;

internal static partial class DoubleUnboxer
{
    internal static double Unbox(object value) => (double)value;
}
