/*
 * Call proxy; the time a read request reads the graph at (GraphSource).
 */
using BelteRia.Bind.Interfaces;
namespace Ledger;

internal static partial class ReadApiTimeSlice
{
    internal static System.DateTime Invoke(IReadApi api) => api.TimeSlice;
}
