/*
 * Call proxy; the number of records on a page (GraphLoader serializes only a flag when it is zero).
 */
using BelteRia.Bind.Interfaces;
namespace Ledger;

internal static partial class PagingCount
{
    internal static int Invoke(IPaging paging) => paging.Count;
}
