/*
 * Call proxy; creates a label group array of a given length.
 */
namespace Ledger;

internal static partial class NameGroupArray
{
    internal static NameGroup[] Create(int length) => new NameGroup[length];
}
