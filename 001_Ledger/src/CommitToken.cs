/*
 * Call proxy; the identity (program id) of a program binding (GraphSource).
 */
namespace Ledger;

internal static partial class CommitToken
{
    internal static BelteRia.Identity.ShortId Invoke(IProgramBinding binding) => binding.ProgramId;
}
