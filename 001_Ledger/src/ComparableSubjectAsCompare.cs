/*
 * Call proxy; gives the comparison form of a subject part.
 */
namespace Ledger;

internal static partial class ComparableSubjectAsCompare
{
    internal static string Invoke(IComparableSubject part) => part.AsCompare();
}
