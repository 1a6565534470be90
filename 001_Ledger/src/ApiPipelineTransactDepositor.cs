/*
 * Call proxy; the archive a writer host deposits its transactions in (its transact depositor), or null.
 */
namespace Ledger;

internal static partial class ApiPipelineTransactDepositor
{
    internal static IArchiveService? Resolve(ApiPipeline host) => host.TransactDepositor;
}
