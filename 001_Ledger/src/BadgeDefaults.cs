/*
 * Call proxy; the language of a code request, as text.
 */
namespace Ledger;

internal static partial class BadgeDefaults
{
    internal static string Invoke(ICodeApi codeApi) => codeApi.Language;
}
