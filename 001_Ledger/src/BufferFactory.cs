/*
 * Call proxy; creates a byte buffer of a given size.
 */
namespace Ledger;

internal static partial class BufferFactory
{
    internal static byte[] Create(int size) => new byte[size];

    internal static byte[] Allocate(int size) => Create(size);
}
