/*
 * Call proxy; the transaction a code request is built from.
 */
namespace Ledger;

internal static partial class CodeApiTransactionId
{
    internal static global::BelteRia.Identity.ShortId Invoke(ICodeApi codeApi) => codeApi.TransactionId;
}
