/*
 * Call proxy; reads the field node of a type's metadata.
 */
namespace Ledger;

internal static partial class TypeMetadataField
{
    internal static IContractNode caed5297cf7f08853e5af9b88b6141788(ITypeMetadata metadata) => metadata.Field;

    internal static IContractNode Get(ITypeMetadata metadata) => metadata.Field;

    internal static IContractNode Invoke(ITypeMetadata metadata) => metadata.Field;
}
