/*
 * Call proxy; a code request as the CodeApi a serial provider sends.
 */
namespace Ledger;

internal static partial class CodeApiConverter
{
    internal static CodeApi Convert(ICodeApi codeApi) => codeApi as CodeApi ?? new CodeApi(codeApi.ProgramId, codeApi.TransactionId, codeApi.Language, codeApi.Forwarded);
}
