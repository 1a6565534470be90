/*
 * Table value of LookupTables (IStringReader); reads a nil as a null string.
 */
namespace Ledger;

internal sealed partial class NilAsNullString : IStringReader
{
    internal static readonly NilAsNullString Value = new();

    public string ReadString(byte[] buffer, int offset, out int bytesRead)
    {
        bytesRead = 1;
        return null!;
    }
}
