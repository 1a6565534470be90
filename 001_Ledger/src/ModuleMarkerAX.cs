/*
 * Call proxy; applies every record queued on an element commit.
 */
namespace Ledger;

internal static partial class ModuleMarkerAX
{
    internal static void Invoke(ElementCommit commit) => commit.Flush();
}
