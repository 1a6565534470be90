/*
 * Call proxy; registers a column with an element registry.
 */
namespace Ledger;

internal static partial class SummaryToken
{
    internal static IOrdinalEntry Register(IElementRegistry registry, BelteRia.Identity.ShortId programId, BelteRia.Identity.ShortId elementId, IColumnDefinition attribute) => registry.Register(programId, elementId, attribute);
}
