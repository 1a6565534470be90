/*
 * Call proxy; the program id of a binder.
 */
namespace Ledger;

internal static partial class ProgramBinderProgramId
{
    internal static global::BelteRia.Identity.ShortId Invoke(IProgramBinder binder) => binder.ProgramId;
}
