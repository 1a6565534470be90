/*
 * Call proxy; reads the host node of an association.
 */
namespace Ledger;

internal static partial class InternalHolder10
{
    internal static IGraphNode ccca58b1f345d09b72471992311a39554(IReferenceInfo reference) => reference.Host;
}
