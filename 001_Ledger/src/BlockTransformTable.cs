/*
 * Call proxy; creates LookupTables' table of IBlockTransform readers, one slot per format code.
 */
namespace Ledger;

internal static partial class BlockTransformTable
{
    internal static IBlockTransform[] Create(int size) => new IBlockTransform[size];
}
