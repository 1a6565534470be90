/*
 * Call proxy; reads the hash of a key holder.
 */
namespace Ledger;

internal static partial class InstanceHolder552
{
    internal static int Get(IKeyHolder holder) => holder.Hash;
}
