/*
 * Call proxy; tells whether a reference is circular.
 */
#nullable enable
namespace Ledger;

internal static partial class ReferenceInfoCircular
{
    internal static bool Get(IReferenceInfo reference) => reference.Circular;
}
