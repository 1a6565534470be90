/*
 * Call proxy; the comparison of a where condition (GraphLoader).
 */
using BelteRia.Bind.Interfaces;
namespace Ledger;

internal static partial class WhereEquate
{
    internal static BelteRia.Reference.Equate Invoke(IWhere where) => where.Equate;
}
