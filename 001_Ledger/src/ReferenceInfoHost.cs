/*
 * Call proxy; reads the host node of an association.
 */
namespace Ledger;

internal static partial class ReferenceInfoHost
{
    internal static IGraphNode Get(IReferenceInfo reference) => reference.Host;

    internal static IGraphNode Invoke(IReferenceInfo reference) => reference.Host;

}
