/*
 * Call proxy; reads the host node of an association.
 */
namespace Ledger;

internal static partial class ReferenceInfoHost
{
    internal static IGraphNode Get(IReferenceInfo reference) => reference.Host;

    internal static IGraphNode Invoke(IReferenceInfo reference) => reference.Host;

    internal static IGraphNode caed5297cf7f08853e5af9b88b6141788(IReferenceInfo reference) => reference.Host;
    internal static IGraphNode ccca58b1f345d09b72471992311a39554(IReferenceInfo reference) => reference.Host;
}
