/*
 * Gap: call proxy; reads the revision of a revisioned program.
 */
#nullable enable
namespace Ledger;

internal static partial class MetaRevisionConverter
{
    internal static ITransactionRecord Call(IRevisionedProgram program) => program.Revision;
}
