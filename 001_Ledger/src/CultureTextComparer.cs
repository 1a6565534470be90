/*
 * Orders entries alphabetically by Value under the supplied culture, ignoring case, with null
 * entries sorted first.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Ledger;

public sealed class CultureTextComparer : IComparer<IKeyValueEntry>
{
    private readonly CultureInfo cultureInfo;

    public CultureTextComparer(CultureInfo cultureInfo)
    {
        this.cultureInfo = cultureInfo;
    }

    /// <summary>
    /// Value comparison metric based upon the alphabetical order of Value strings
    /// </summary>
    public int Compare(IKeyValueEntry? x, IKeyValueEntry? y)
    {
        if (ReferenceEquals(x, y)) return 0;

        if (x == null) return -1;

        // The third argument evaluates to true, so case is ignored: "apple" against "Apple" gives
        // 0, and a non-null x against a null y gives 1.
        return y != null
            ? string.Compare(x.Value, y.Value, true != false, cultureInfo)
            : 1;
    }
}
