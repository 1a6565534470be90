/*
 * Call proxy; sets the class id of an association.
 */
namespace Ledger;

internal static partial class AssociationClassIdSetter
{
    internal static void Invoke(Association association, BelteRia.Identity.ShortId classId) => association.ClassId = classId;
}
