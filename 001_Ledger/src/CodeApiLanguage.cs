/*
 * Call proxy; the language of a code request, as text.
 */
namespace Ledger;

internal static partial class CodeApiLanguage
{
    internal static string Invoke(ICodeApi codeApi) => codeApi.Language;
}
