/*
 * Call proxy that gives the subject text that a comparison works on.
 */
namespace Ledger;

internal static class StatusToken
{
    internal static string Invoke(IComparableSubject subject) => subject.Subject;
}
