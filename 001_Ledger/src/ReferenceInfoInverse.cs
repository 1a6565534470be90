/*
 * Call proxy; the id of a reference's inverse, which its host finds among its outbound references (GraphLoader).
 */
namespace Ledger;

internal static partial class ReferenceInfoInverse
{
    internal static BelteRia.Identity.ShortId Invoke(IReferenceInfo reference) => reference.Inverse;
}
