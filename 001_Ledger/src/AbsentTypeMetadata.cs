/*
 * Call proxy; the absent type metadata that fills an unused slot.
 */
namespace Ledger;

internal static partial class AbsentTypeMetadata
{
    internal static readonly ITypeMetadata? Default = null;

    internal static readonly ITypeMetadata? ce7f8f9bdebc18b9868960b4986ce20b5 = null;
}
