/*
 * Describes a transaction by its acidity, time limit, revision record, transition states and an
 * optional incident id, alongside the hash and linear identifier.
 */
namespace Ledger;

using System.Collections.Generic;

public interface ITransactionDefinition
{
	BelteRia.Reference.Acidity Acidity { get; set; }

	BelteRia.Acid.Interfaces.ITimeLimit TimeLimit { get; set; }

	ITransactionRecord Revision { get; set; }

	IEnumerable<ITransitionState> Transitions { get; set; }

	string? IncidentId { get; set; }

	int ReadHash { get; }

	string LinearId8 { get; }
}
