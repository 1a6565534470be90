/*
 * Call proxy; reads the id of a reference.
 */
#nullable enable
namespace Ledger;

internal static partial class ReferenceInfoId
{
    internal static global::BelteRia.Identity.ShortId Get(IReferenceInfo reference) => reference.Id;
}
