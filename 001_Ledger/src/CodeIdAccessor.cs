/*
 * Call proxy; the program id (a ShortId as text) of a code request.
 */
namespace Ledger;

internal static partial class CodeIdAccessor
{
    internal static string Invoke(ICodeApi api) => api.ProgramId;
}
