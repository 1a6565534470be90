/*
 * Table value of LookupTables (IBlockTransform); reads a nil as null bytes.
 */
namespace Ledger;

internal sealed partial class NilAsNullBytes : IBlockTransform
{
    internal static readonly NilAsNullBytes Value = new();

    public byte[] Transform(byte[] buffer, int offset, out int count)
    {
        count = 1;
        return null!;
    }
}
