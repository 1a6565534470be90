/*
 * Call proxy; reads the revision record of a program entry.
 */
#nullable enable
namespace Ledger;

internal static partial class ProgramEntryRevision
{
    internal static ITransactionRecord Call(IProgramEntry entry) => entry.Revision;
}
