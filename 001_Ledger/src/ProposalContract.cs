/*
 * Call proxy; reads the contract a proposal was made for.
 */
#nullable enable
namespace Ledger;

internal static partial class ProposalContract
{
    internal static IProgramDescriptor Invoke(Proposal proposal) => proposal.Contract;
}
