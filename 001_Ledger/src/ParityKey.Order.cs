/*
 * The order of sync sessions (ApiRouter keeps them sorted and binary-searches them by a probe
 * session of the same program): by program key.
 */
using System;

namespace Ledger;

public sealed partial class ParityKey : IComparable, IComparable<ISyncSession>
{
    public int CompareTo(ISyncSession? other) => other is null ? 1 : ProgramKey.CompareTo(other.ProgramKey);

    public int CompareTo(object? value) => value is ISyncSession other ? CompareTo(other) : throw new ArgumentException("Argument must implement ISyncSession");
}
