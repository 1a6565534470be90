/*
 * The operation batch a planner numbers for one revision and operation type
 * (SearchIndex.Operate); it holds the record sources written under it, the first of which is its
 * record. Batches are ordered by sequence.
 */
using System.Collections.Generic;

namespace Ledger;

public sealed partial class Record : IOperationBatch, System.IComparable, System.IComparable<IOperationBatch>
{
    private readonly long sequence;

    private readonly ITransactionRecord owner;

    private readonly BelteRia.Reference.OperationType operation;

    private readonly List<IRecordSource> items = new List<IRecordSource>();

    public Record(long sequence, ITransactionRecord owner, BelteRia.Reference.OperationType operation)
    {
        this.sequence = sequence;
        this.owner = owner;
        this.operation = operation;
    }

    public long Sequence() => sequence;

    public ITransactionRecord Owner() => owner;

    public IRecordSource Record2() => items.Count == 0 ? null! : items[0];

    public BelteRia.Reference.OperationType Operation() => operation;

    public IEnumerable<IRecordSource> Items() => items;

    public void AddItem(IRecordSource item) => items.Add(item);

    public void RemoveItem(IRecordSource item) => items.Remove(item);

    public void Flush() => items.TrimExcess();

    public int Count() => items.Count;

    public string Description() => $"{operation} {sequence}";

    public int CompareTo(object? value) => CompareTo(value as IOperationBatch);

    public int CompareTo(IOperationBatch? other) => other == null ? 1 : sequence.CompareTo(other.Sequence());
}
