/*
 * Call proxy; a new object array of the given length (constructor arguments).
 */
namespace Ledger;

internal static partial class ObjectArrayFactory
{
    internal static object?[] Create(int length) => new object?[length];
}
