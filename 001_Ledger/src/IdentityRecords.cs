/*
 * Call proxy; reads the subject name of a symbol.
 */
namespace Ledger;

internal static partial class IdentityRecords
{
    internal static string Invoke(IOrdinalEntry symbol) => symbol.Subject;
}
