/*
 * Call proxy; creates LookupTables' table of LookupEntry10 readers, one slot per format code.
 */
namespace Ledger;

internal static partial class LookupEntry10Table
{
    internal static LookupEntry10[] Create(int size) => new LookupEntry10[size];
}
