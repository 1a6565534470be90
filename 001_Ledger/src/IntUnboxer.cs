/*
 * Call proxy; unboxes a PcrHash value read by reflection.
 */
namespace Ledger;

internal static partial class IntUnboxer
{
    internal static int Unbox(object value) => (int)value;
}
