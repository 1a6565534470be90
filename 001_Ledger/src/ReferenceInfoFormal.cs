/*
 * Call proxy; reads the formal name of a reference.
 */
#nullable enable
namespace Ledger;

internal static partial class ReferenceInfoFormal
{
    internal static string? Get(IReferenceInfo reference) => reference.Formal;
}
