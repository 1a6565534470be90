/*
 * Call proxy; reads the forward name of a reference.
 */
#nullable enable
namespace Ledger;

internal static partial class ReferenceInfoForward
{
    internal static string Get(IReferenceInfo reference) => reference.Forward!;
}
