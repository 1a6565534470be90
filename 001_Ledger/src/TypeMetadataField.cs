/*
 * Call proxy; reads the field node of a type's metadata.
 */
namespace Ledger;

internal static partial class TypeMetadataField
{

    internal static IContractNode Get(ITypeMetadata metadata) => metadata.Field;

    internal static IContractNode Invoke(ITypeMetadata metadata) => metadata.Field;
}
