/*
 * Call proxy; the flag a code request hands to the source writer.
 */
namespace Ledger;

internal static partial class CodeApiForwarded
{
    internal static bool Invoke(ICodeApi codeApi) => codeApi.Forwarded;
}
