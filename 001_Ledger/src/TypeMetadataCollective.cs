/*
 * Call proxy; reads the collective of a type link.
 */
#nullable enable
namespace Ledger;

internal static partial class TypeMetadataCollective
{
    internal static global::BelteRia.Reference.Collective Get(ITypeMetadata link) => link.Collective;
}
