/*
 * Call proxy; queues a record operation on an element commit.
 */
namespace Ledger;

internal static partial class SharedHolder15
{
    internal static void Invoke(ElementCommit commit, IRecord record) => commit.Concurrency(record);
}
