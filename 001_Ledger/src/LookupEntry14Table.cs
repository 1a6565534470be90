/*
 * Call proxy; creates LookupTables' table of LookupEntry14 readers, one slot per format code.
 */
namespace Ledger;

internal static partial class LookupEntry14Table
{
    internal static LookupEntry14[] Create(int size) => new LookupEntry14[size];
}
