/*
 * Call proxy; the enum type registered for a contract code and property name, or null.
 */
namespace Ledger;

internal static partial class MemberTypeResolver
{
    internal static System.Type? Get(ITypeRegistry registry, int pcr, string fieldName) => registry.Find(pcr, fieldName);
}
