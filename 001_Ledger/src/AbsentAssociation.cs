/*
 * Call proxy; the absent association that fills an unused slot.
 */
namespace Ledger;

internal static partial class AbsentAssociation
{
    internal static readonly IReferenceInfo? Default = null;
}
