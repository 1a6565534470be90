/*
 * Call proxy; sets the class id of an association.
 */
namespace Ledger;

internal static partial class InstanceHolder314
{
    internal static void Invoke(Association association, BelteRia.Identity.ShortId classId) => association.ClassId = classId;
}
