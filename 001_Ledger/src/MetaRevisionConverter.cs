/*
 * Call proxy; reads the revision record of a revisioned program.
 */
namespace Ledger;

internal static partial class MetaRevisionConverter
{
    internal static ITransactionRecord Get(IRevisionedProgram program) => program.Revision;

    internal static ITransactionRecord Call(IRevisionedProgram program) => program.Revision;
}
