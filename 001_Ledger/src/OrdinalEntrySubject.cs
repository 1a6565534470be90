/*
 * Call proxy; reads the subject name of a symbol.
 */
namespace Ledger;

internal static partial class OrdinalEntrySubject
{
    internal static string Invoke(IOrdinalEntry symbol) => symbol.Subject;
}
