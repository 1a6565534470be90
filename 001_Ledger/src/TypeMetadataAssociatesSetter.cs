/*
 * Call proxy; stores the references sorted onto a type link.
 */
#nullable enable
namespace Ledger;

internal static partial class TypeMetadataAssociatesSetter
{
    internal static void Set(ITypeMetadata link, global::System.Collections.ObjectModel.Collection<IReferenceInfo> references) => link.Associates = references;
}
