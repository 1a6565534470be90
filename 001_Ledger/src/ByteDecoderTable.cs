/*
 * Call proxy; creates LookupTables' table of IByteDecoder readers, one slot per format code.
 */
namespace Ledger;

internal static partial class ByteDecoderTable
{
    internal static IByteDecoder[] Create(int size) => new IByteDecoder[size];
}
