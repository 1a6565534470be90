/*
 * Call proxy; reads the program record id (pcr) of a read request.
 */
using BelteRia.Bind.Interfaces;

namespace Ledger;

internal static partial class ApiReader
{
    internal static int Get(IReadApi api) => api.Pcr;

    internal static int Invoke(IReadApi api) => api.Pcr;
}
