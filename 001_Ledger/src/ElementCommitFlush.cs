/*
 * Call proxy; applies every record queued on an element commit.
 */
namespace Ledger;

internal static partial class ElementCommitFlush
{
    internal static void Invoke(ElementCommit commit) => commit.Flush();
}
