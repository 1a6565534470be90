/*
 * Call proxy; the absent type metadata that fills an unused slot.
 */
namespace Ledger;

internal static partial class CacheDefaults2
{
    internal static readonly ITypeMetadata? Default = null;

    internal static readonly ITypeMetadata? ce7f8f9bdebc18b9868960b4986ce20b5 = null;
}
