/*
 * Call proxy; reads the compression of an invoke request.
 */
using BelteRia.Bind.Interfaces;
using BelteRia.Reference;

namespace Ledger;

internal static partial class InvokeApiCompress
{
    internal static Compress Invoke(IInvokeApi request) => request.Compress;
}
