/*
 * Call proxy; the batch that a cursor holds when it is bound to nothing: it has no records
 * and keeps none.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ledger;

internal static partial class EmptyMarker
{
    internal static readonly IOperationBatch Instance = new EmptyBatch();

    internal static IOperationBatch Value => Instance;

    private sealed class EmptyBatch : IOperationBatch
    {
        public long Sequence() => 0;

        public ITransactionRecord Owner() => null;

        public IRecordSource Record2() => null;

        public BelteRia.Reference.OperationType Operation() => default;

        public IEnumerable<IRecordSource> Items() => Enumerable.Empty<IRecordSource>();

        public void AddItem(IRecordSource item) { }

        public void RemoveItem(IRecordSource item) { }

        public void Flush() { }

        public int Count() => 0;

        public string Description() => string.Empty;
    }
}
