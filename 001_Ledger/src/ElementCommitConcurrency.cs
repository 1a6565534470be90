/*
 * Call proxy; queues a record operation on an element commit.
 */
namespace Ledger;

internal static partial class ElementCommitConcurrency
{
    internal static void Invoke(ElementCommit commit, IRecord record) => commit.Concurrency(record);
}
