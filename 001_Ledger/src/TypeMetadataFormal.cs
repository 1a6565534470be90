/*
 * Call proxy; reads the formal name of a type link.
 */
#nullable enable
namespace Ledger;

internal static partial class TypeMetadataFormal
{
    internal static string Get(ITypeMetadata link) => link.Formal;

    internal static string Invoke(ITypeMetadata link) => link.Formal;
}
