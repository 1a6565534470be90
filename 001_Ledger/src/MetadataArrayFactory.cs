/*
 * Call proxy; makes a type link array of the given length.
 */
#nullable enable
namespace Ledger;

internal static partial class MetadataArrayFactory
{
    internal static ITypeMetadata[] Create(int length) => new ITypeMetadata[length];
}
