/*
 * Call proxy; gives a subject part as written.
 */
namespace Ledger;

internal static partial class ComparableSubjectOriginal
{
    internal static string Invoke(IComparableSubject part) => part.Original;
}
