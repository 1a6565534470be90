/*
 * Gap: orders value sources by their values' own comparison, with null sources first
 * (TypedField's order for every key type but text).
 */
using System;
using System.Collections.Generic;

namespace Ledger;

internal sealed partial class KeyComparer<T> : IComparer<IValueSource<T>>
    where T : IComparable, IComparable<T>
{
    public int Compare(IValueSource<T>? x, IValueSource<T>? y)
    {
        if (ReferenceEquals(x, y)) return 0;
        if (x == null) return -1;
        if (y == null) return 1;
        return Comparer<T>.Default.Compare(x.Produce(), y.Produce());
    }
}
