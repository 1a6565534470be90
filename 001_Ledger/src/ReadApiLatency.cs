/*
 * Call proxy; reads the latency of a read request.
 */
using BelteRia.Bind.Interfaces;

namespace Ledger;

internal static partial class ReadApiLatency
{
    internal static ILatency Get(IReadApi api) => api.Latency;
}
