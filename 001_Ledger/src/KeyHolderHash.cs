/*
 * Call proxy; reads the hash of a key holder.
 */
namespace Ledger;

internal static partial class KeyHolderHash
{
    internal static int Get(IKeyHolder holder) => holder.Hash;
}
