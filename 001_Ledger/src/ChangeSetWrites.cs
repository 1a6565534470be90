/*
 * Call proxy; reads the writes of a change set.
 */
namespace Ledger;

internal static partial class ChangeSetWrites
{
    internal static System.Collections.ObjectModel.Collection<BelteRia.Bind.Interfaces.IWrite> Invoke(ChangeSet changes) => changes.Writes;
}
