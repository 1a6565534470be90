/*
 * Call proxy; reads the ordinal of a type link.
 */
#nullable enable
namespace Ledger;

internal static partial class ProtectedHolder02
{
    internal static int Get(ITypeMetadata link) => link.Ordinal;
}
