/*
 * How TransactionJob marks a transaction or a transition as failed by an incident: the
 * transaction keeps the incident's trigger id, and both are put in the Error state.
 */
using BelteRia.Reference;

namespace Ledger;

internal static partial class FailExtensions
{
    internal static void Fail(this ITransactionDefinition transaction, IncidentException incident)
    {
        transaction.IncidentId = incident.Trigger;
        transaction.Acidity = Acidity.Error;
    }

    internal static void Fail(this ITransitionState transition, IncidentException incident)
        => transition.Continuum.Acidity = Acidity.Error;
}
