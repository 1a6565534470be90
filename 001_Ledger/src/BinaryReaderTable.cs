/*
 * Call proxy; creates LookupTables' table of IBinaryReader readers, one slot per format code.
 */
namespace Ledger;

internal static partial class BinaryReaderTable
{
    internal static IBinaryReader[] Create(int size) => new IBinaryReader[size];
}
