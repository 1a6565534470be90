/*
 * Call proxy; a new type array of the given length.
 */
namespace Ledger;

internal static partial class TypeArrayFactory
{
    internal static System.Type[] Create(int length) => new System.Type[length];
}
