/*
 * Call proxy; gives a subject part as written.
 */
namespace Ledger;

internal static partial class RawNameFormatter
{
    internal static string Invoke(IComparableSubject part) => part.Original;
}
