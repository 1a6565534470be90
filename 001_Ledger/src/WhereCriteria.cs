/*
 * Call proxy; the values of a where condition (GraphLoader).
 */
using BelteRia.Bind.Interfaces;
namespace Ledger;

internal static partial class WhereCriteria
{
    internal static string[] Invoke(IWhere where) => where.Criteria;
}
