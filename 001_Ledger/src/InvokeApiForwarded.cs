/*
 * Call proxy; reads whether an invoke request was forwarded.
 */
using BelteRia.Bind.Interfaces;

namespace Ledger;

internal static partial class InvokeApiForwarded
{
    internal static bool Invoke(IInvokeApi request) => request.Forwarded;
}
