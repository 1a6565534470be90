/*
 * Call proxy; reads the collective of a type link.
 */
#nullable enable
namespace Ledger;

internal static partial class CursorSetDefaults
{
    internal static global::BelteRia.Reference.Collective Get(ITypeMetadata link) => link.Collective;
}
