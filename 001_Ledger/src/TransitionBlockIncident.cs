/*
 * Call proxy; the incident a transition block failed with, or null.
 */
namespace Ledger;

internal static partial class TransitionBlockIncident
{
    internal static IncidentException? Apply(Block? block) => block?.Ex;
}
