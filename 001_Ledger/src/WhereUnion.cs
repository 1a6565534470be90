/*
 * Call proxy; the union of a where condition (GraphLoader).
 */
using BelteRia.Bind.Interfaces;
namespace Ledger;

internal static partial class WhereUnion
{
    internal static BelteRia.Reference.Union Invoke(IWhere where) => where.Union;
}
