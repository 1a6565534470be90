/*
 * Call proxy; builds a transaction record for a revision through the writer host.
 */
using System;
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger;

internal static partial class WriterHostRevision
{
    internal static ITransactionRecord Call(IWriterHost host, ShortId revisionId, Acidity acidity, DateTime effective, long transactionKey) => host.Revision(revisionId, acidity, effective, transactionKey);
}
