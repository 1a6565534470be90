/*
 * Call proxy; the identity (program id) a program binding is ordered by (GraphSource).
 */
namespace Ledger;

internal static partial class IdentityAccessor
{
    internal static BelteRia.Identity.ShortId Identify(IProgramBinding binding) => binding.ProgramId;
}
