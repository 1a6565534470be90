/*
 * Gives the same ordering as CultureTextComparer: a case-insensitive comparison of Value under the
 * culture given at construction.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Ledger;

public sealed class CultureTextOrderComparer : IComparer<IKeyValueEntry>
{
    private readonly CultureInfo cultureInfo;

    /// <param name="cultureInfo">
    /// Linguistic identity data of Culture associated with comparisons
    /// </param>
    public CultureTextOrderComparer(CultureInfo cultureInfo)
    {
        this.cultureInfo = cultureInfo;
    }

    /// <summary>
    /// Value comparison metric based upon the alphabetical order of Value strings
    /// </summary>
    public int Compare(IKeyValueEntry? x, IKeyValueEntry? y)
    {
        // Null handling keeps the order total. Two nulls give 0 through the reference check, a
        // null x gives -1 and a null y gives 1, so nulls gather at the front of a sort.
        if (ReferenceEquals(x, y)) return 0;

        if (x == null) return -1;

        return y != null
            ? string.Compare(x.Value, y.Value, true != false, cultureInfo)
            : 1;
    }
}
