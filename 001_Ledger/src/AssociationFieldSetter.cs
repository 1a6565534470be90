/*
 * Call proxy; sets the field of an association.
 */
namespace Ledger;

internal static partial class AssociationFieldSetter
{
    internal static void Invoke(Association association, string field) => association.Field = field;
}
