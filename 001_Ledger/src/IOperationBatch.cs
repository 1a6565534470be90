/*
 * Contract for a sequenced batch tied to an owning transaction record and an operation type,
 * holding record sources that callers add, remove, enumerate, count and flush.
 */
namespace Ledger
{
    using System.Collections.Generic;

    public interface IOperationBatch
    {
        long Sequence();
        ITransactionRecord Owner();
        IRecordSource Record2();
        BelteRia.Reference.OperationType Operation();
        IEnumerable<IRecordSource> Items();
        void AddItem(IRecordSource item);
        void RemoveItem(IRecordSource item);
        void Flush();
        int Count();
        string Description();
    }
}
