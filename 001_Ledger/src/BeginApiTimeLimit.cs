/*
 * Call proxy; the wire form (BeginRequest) of a begin request, as the writer host forwards it.
 */
namespace Ledger;

internal static partial class BeginApiTimeLimit
{
    internal static BeginRequest Convert(BelteRia.Acid.Interfaces.IBeginApi request) => request as BeginRequest ?? new BeginRequest(request.TimeLimit);
}
