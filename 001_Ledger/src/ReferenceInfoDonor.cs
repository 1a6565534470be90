/*
 * Call proxy; reads the donor node of a reference.
 */
#nullable enable
namespace Ledger;

internal static partial class ReferenceInfoDonor
{
    internal static IGraphNode Get(IReferenceInfo reference) => reference.Donor!;

    internal static IGraphNode Invoke(IReferenceInfo reference) => reference.Donor!;
}
