/*
 * Call proxy; the program id of a code bundle.
 */
namespace Ledger;

internal static partial class DropDefaults
{
    internal static global::BelteRia.Identity.ShortId Call(CodeBundle bundle) => bundle.ProgramId;
}
