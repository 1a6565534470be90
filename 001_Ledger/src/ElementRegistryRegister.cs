/*
 * Call proxy; registers a subject of an element under a namespace and ordinal, giving its id.
 */
namespace Ledger;

internal static partial class ElementRegistryRegister
{
    internal static global::BelteRia.Identity.ShortId Call(IElementRegistry registry, global::BelteRia.Identity.ShortId programId, global::BelteRia.Identity.ShortId elementId, string @namespace, global::BelteRia.Identity.ShortId subjectId, int ordinal)
        => registry.Register(programId, elementId, @namespace, subjectId, ordinal);
    internal static IOrdinalEntry Register(IElementRegistry registry, BelteRia.Identity.ShortId programId, BelteRia.Identity.ShortId elementId, IColumnDefinition attribute) => registry.Register(programId, elementId, attribute);
}
