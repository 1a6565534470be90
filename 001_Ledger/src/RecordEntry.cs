/*
 * The record level of ProgramIndex: one record key and its Current version, the one
 * inserted last. Ordered by key like the other levels.
 */
using System;

namespace Ledger;

public sealed partial class RecordEntry : IVersionCursor, IBalance, IComparable, IComparable<IBalance>
{
    public RecordEntry(long key) => Key = key;

    public long Key { get; }

    public IOperationRecord? Current { get; set; }

    public void Insert(IOperationRecord version) => Current = version;

    public int CompareTo(object? value) => value is IBalance other
        ? CompareTo(other)
        : throw new ArgumentException("Argument must implement IBalance");

    public int CompareTo(IBalance? other) => other == null ? 1 : Key.CompareTo(other.Key);
}
