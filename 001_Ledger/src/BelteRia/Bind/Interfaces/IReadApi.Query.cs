/*
 * The rest of a read request as ReadQuery holds it: its conditions, page offset, isolation,
 * consistency, time slice, lock and nibble. GraphSource hands them to GraphLoader, or copies them
 * into the ReadQuery it forwards to a registry.
 */
using System;
using System.Collections.Generic;
using BelteRia.Reference;

namespace BelteRia.Bind.Interfaces;

public partial interface IReadApi
{
    IEnumerable<IWhere> Where { get; }

    int Offset { get; }

    Isolation Isolation { get; }

    Consistency Consistency { get; }

    DateTime TimeSlice { get; }

    AggLock AggLock { get; }

    Nibble Nibble { get; }
}
