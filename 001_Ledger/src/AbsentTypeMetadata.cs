/*
 * Call proxy; the absent type metadata that fills an unused slot.
 */
namespace Ledger;

internal static partial class AbsentTypeMetadata
{
    internal static readonly ITypeMetadata? Default = null;

}
