/*
 * Call proxy; a field's target contract code (Pcr); nonzero for a nested record or a list of records.
 */
namespace Ledger;

internal static partial class FieldDescriptor4Pcr
{
    internal static int Get(IFieldDescriptor4 field) => field.Pcr;
}
