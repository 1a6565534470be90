/*
 * Call proxy; reads the method (pmr) of an invoke request.
 */
using BelteRia.Bind.Interfaces;

namespace Ledger;

internal static partial class InvokeApiPmr
{
    internal static int Invoke(IInvokeApi request) => request.Pmr;
}
