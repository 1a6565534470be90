/*
 * Call proxy; reads the revision record of a program entry.
 */
#nullable enable
namespace Ledger;

internal static partial class ProjectionRecordFactory
{
    internal static ITransactionRecord Call(IProgramEntry entry) => entry.Revision;
}
