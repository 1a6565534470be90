/*
 * Orders entries by ascending integer Key, with null entries first.
 */
using System.Collections.Generic;

namespace Ledger;

internal sealed class IntKeyComparer : IComparer<IKeyValueEntry>
{
    /// <summary>
    /// Value comparison metric based upon the numeric order of Key values
    /// </summary>
    public int Compare(IKeyValueEntry? x, IKeyValueEntry? y)
    {
        if (ReferenceEquals(x, y)) return 0;

        if (x == null) return -1;

        if (y != null)
        {
            var a = x.Key;

            // int.CompareTo cannot overflow the way subtraction can: Key int.MinValue against 1
            // still gives a negative result.
            return a.CompareTo(y.Key);
        }

        return 1;
    }
}
