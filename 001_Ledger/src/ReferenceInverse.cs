/*
 * Call proxy; reads the inverse id of a reference.
 */
#nullable enable
namespace Ledger;

internal static partial class ReferenceInverse
{
    internal static global::BelteRia.Identity.ShortId Get(IReferenceInfo reference) => reference.Inverse;
    internal static BelteRia.Identity.ShortId Invoke(IReferenceInfo reference) => reference.Inverse;
}
