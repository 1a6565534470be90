/*
 * Call proxy; reads the references sorted onto a type link.
 */
#nullable enable
namespace Ledger;

internal static partial class TypeMetadataAssociates
{
    internal static global::System.Collections.ObjectModel.Collection<IReferenceInfo>? Get(ITypeMetadata link) => link.Associates;
}
