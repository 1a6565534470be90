/*
 * Call proxy; the wire form (a ReadQuery) of a read request, which GraphSource forwards to a registry.
 */
using BelteRia.Bind.Interfaces;
namespace Ledger;

internal static partial class ReadApiPcr
{
    internal static ReadQuery Create(IReadApi api) => new ReadQuery(api.Pcr, api.Where, api.Offset, api.Extent, api.Isolation, api.Consistency, api.TimeSlice, api.AggLock, api.Nibble, api.Latency);
}
