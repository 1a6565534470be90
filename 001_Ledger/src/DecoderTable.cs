/*
 * Call proxy; creates LookupTables' table of IDecoder readers, one slot per format code.
 */
namespace Ledger;

internal static partial class DecoderTable
{
    internal static IDecoder[] Create(int size) => new IDecoder[size];
}
