/*
 * Call proxy; maps a program key to its linked key in an id index.
 */
namespace Ledger;

internal static partial class IndexPosition
{
    internal static long Call(IIdIndex index, long programKey) => index.Find(programKey);
}
