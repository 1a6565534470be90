/*
 * Gap: builds the comparer from a collation's compare info and options (TypedField).
 */
using System.Globalization;

namespace Ledger;

internal sealed partial class CultureComparer<T>
{
    public CultureComparer(CompareInfo compareInfo, CompareOptions options)
        : this(CultureInfo.GetCultureInfo(compareInfo.Name), (options & CompareOptions.IgnoreCase) != 0)
    {
    }
}
