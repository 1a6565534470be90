/*
 * Call proxy; reads the primary key of a key holder.
 */
namespace Ledger;

internal static partial class StaticHolder66
{
    internal static string GetPrimaryKey(IKeyHolder holder) => holder.PrimaryKey;
}
