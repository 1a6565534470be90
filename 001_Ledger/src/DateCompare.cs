/*
 * Call proxy; whether the first time is later than the second (a revision that starts after the time asked for).
 */
namespace Ledger;

internal static partial class DateCompare
{
    internal static bool Invoke(System.DateTime first, System.DateTime second) => first > second;
}
