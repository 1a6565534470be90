/*
 * Call proxy; reads the deletes of a change set.
 */
namespace Ledger;

internal static partial class ChangeSetDeletes
{
    internal static System.Collections.ObjectModel.Collection<BelteRia.Bind.Interfaces.IDelete> Invoke(ChangeSet changes) => changes.Deletes;
}
