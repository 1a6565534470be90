/*
 * Call proxy; registers a revision in the revision registry; true when it was new or later.
 */
namespace Ledger;

internal static partial class RevisionRegistryRegister
{
    internal static bool Invoke(IRevisionRegistry registry, ITransactionRecord revision) => registry.Register(revision);
    internal static bool Apply(IRevisionRegistry registry, ITransactionRecord revision) => registry.Register(revision);
}
