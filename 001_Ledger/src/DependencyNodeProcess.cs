/*
 * Call proxy; runs a dependency node over a transaction record (RevisionWriter.Process).
 */
namespace Ledger;

internal static partial class DependencyNodeProcess
{
    internal static bool Call(IDependencyNode node, ITransactionRecord record) => node.Process(record);
}
