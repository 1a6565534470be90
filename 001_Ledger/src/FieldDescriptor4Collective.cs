/*
 * Call proxy; a field's collection kind (Absent for a single value or nested record).
 */
namespace Ledger;

internal static partial class FieldDescriptor4Collective
{
    internal static BelteRia.Reference.Collective Get(IFieldDescriptor4 field) => field.Collective;
}
