/*
 * Call proxy that tells whether a compared subject keeps its case.
 */
namespace Ledger;

internal static class ComparableSubjectSensitive
{
    internal static bool Invoke(IComparableSubject subject) => subject.Sensitive;
}
