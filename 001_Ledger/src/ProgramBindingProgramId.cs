/*
 * Call proxy; the identity (program id) of a program binding (GraphSource).
 */
namespace Ledger;

internal static partial class ProgramBindingProgramId
{
    internal static BelteRia.Identity.ShortId Invoke(IProgramBinding binding) => binding.ProgramId;
    internal static BelteRia.Identity.ShortId Identify(IProgramBinding binding) => binding.ProgramId;
}
