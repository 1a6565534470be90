/*
 * Call proxy; the absent association that fills an unused slot.
 */
namespace Ledger;

internal static partial class AssociateDefaults
{
    internal static readonly IReferenceInfo? Default = null;
}
