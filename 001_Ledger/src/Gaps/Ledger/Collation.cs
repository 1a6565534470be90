/*
 * Gap: a program's text collation: its planner's culture, ignoring case under the same flag the
 * planner sorts field children with (SearchIndex groups them with Culture() and IsReadOnly()).
 */
using System.Globalization;

namespace Ledger;

public sealed partial class Collation
{
    private readonly CultureInfo culture;

    private readonly bool ignoreCase;

    public Collation(CultureInfo culture, bool ignoreCase)
    {
        this.culture = culture;
        this.ignoreCase = ignoreCase;
    }

    public CompareInfo GetCompareInfo() => culture.CompareInfo;

    public CompareOptions GetCompareOptions() => ignoreCase ? CompareOptions.IgnoreCase : CompareOptions.None;
}
