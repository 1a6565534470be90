/*
 * Call proxy; gives the unwrapped form of a subject part.
 */
namespace Ledger;

internal static partial class ComparableSubjectSubject
{
    internal static string Invoke(IComparableSubject part) => part.Subject;
}
