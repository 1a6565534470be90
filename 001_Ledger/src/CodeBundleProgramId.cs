/*
 * Call proxy; the program id of a code bundle.
 */
namespace Ledger;

internal static partial class CodeBundleProgramId
{
    internal static global::BelteRia.Identity.ShortId Call(CodeBundle bundle) => bundle.ProgramId;
}
