/*
 * Call proxy; creates LookupTables' table of LookupEntry04 readers, one slot per format code.
 */
namespace Ledger;

internal static partial class LookupEntry04Table
{
    internal static LookupEntry04[] Create(int size) => new LookupEntry04[size];
}
