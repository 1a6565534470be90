/*
 * Call proxy; tells whether a reference is circular.
 */
#nullable enable
namespace Ledger;

internal static partial class ToggleDefaults
{
    internal static bool Get(IReferenceInfo reference) => reference.Circular;
}
