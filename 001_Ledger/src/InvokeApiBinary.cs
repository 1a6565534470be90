/*
 * Call proxy; reads the encoded payload of an invoke request.
 */
using BelteRia.Bind.Interfaces;

namespace Ledger;

internal static partial class InvokeApiBinary
{
    internal static byte[] Invoke(IInvokeApi request) => request.Binary;
}
