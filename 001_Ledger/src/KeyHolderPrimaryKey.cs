/*
 * Call proxy; reads the primary key of a key holder.
 */
namespace Ledger;

internal static partial class KeyHolderPrimaryKey
{
    internal static string GetPrimaryKey(IKeyHolder holder) => holder.PrimaryKey;

    internal static string Read(IKeyHolder holder) => holder.PrimaryKey;
}
