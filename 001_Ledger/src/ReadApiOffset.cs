/*
 * Call proxy; the offset (page) of a read request (GraphSource).
 */
using BelteRia.Bind.Interfaces;
namespace Ledger;

internal static partial class ReadApiOffset
{
    internal static int Invoke(IReadApi api) => api.Offset;
}
