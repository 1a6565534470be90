/*
 * The probe ProgramIndex, ProgramEntry2 and ElementEntry pass to PartitionNode.Find: a bare
 * key, ordered like the entries it is compared with.
 */
using System;

namespace Ledger;

public sealed partial class KeyWrapper : IBalance, IComparable, IComparable<IBalance>
{
    public KeyWrapper(long key) => Key = key;

    public long Key { get; }

    public int CompareTo(object? value) => value is IBalance other
        ? CompareTo(other)
        : throw new ArgumentException("Argument must implement IBalance");

    public int CompareTo(IBalance? other) => other == null ? 1 : Key.CompareTo(other.Key);
}
