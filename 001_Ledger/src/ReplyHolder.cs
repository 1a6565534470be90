/*
 * Call proxy; the name of a bound type, as an incident lists it (GraphLoader).
 */
namespace Ledger;

internal static partial class ReplyHolder
{
    internal static string Invoke(ITypeMetadata metadata) => metadata.Formal;
}
