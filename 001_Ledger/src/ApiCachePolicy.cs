/*
 * Call proxy; reads the extent of a read request, the size of its product resolver.
 */
using BelteRia.Bind.Interfaces;

namespace Ledger;

internal static partial class ApiCachePolicy
{
    internal static int Get(IReadApi api) => api.Extent;

    internal static int Invoke(IReadApi api) => api.Extent;
}
