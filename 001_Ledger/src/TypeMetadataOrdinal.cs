/*
 * Call proxy; reads the ordinal of a type link.
 */
#nullable enable
namespace Ledger;

internal static partial class TypeMetadataOrdinal
{
    internal static int Get(ITypeMetadata link) => link.Ordinal;
}
