/*
 * Call proxy; the values of a where condition (GraphLoader).
 */
using BelteRia.Bind.Interfaces;
namespace Ledger;

internal static partial class StreamHolder
{
    internal static string[] Invoke(IWhere where) => where.Criteria;
}
