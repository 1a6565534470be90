/*
 * Exposes a program catalog made of bindings, transaction records, contracts, a relay service and
 * a query planner, with lookup by program id or effective time and bulk apply of revisioned
 * programs.
 */
using System.Collections.ObjectModel;

namespace Ledger;

using System;
using System.Collections.Generic;
using BelteRia.Identity;

public interface IProgramCatalog2
{
	IRelayService SchemaCache { get; }

	IEnumerable<IProgramEntry> Bindings { get; }

	/// <summary>
	/// All transactions within the program
	/// </summary>
	IEnumerable<ITransactionRecord> Revisions { get; }

	/// <summary>
	/// All contracts within the program
	/// </summary>
	Collection<IProgramDescriptor> Contracts { get; }

	IQueryPlanner Appliance { get; }

	public ShortId ProgramId { get; }

	/// <summary>
	/// Lookup by id is declared non-nullable.
	/// </summary>
	IProgramEntry FindProgram(ShortId programId);

	/// <summary>
	/// Lookup by effective time is nullable, so a time may match no program.
	/// </summary>
	IProgramEntry? FindProgram(DateTime effective);

	void Apply(IEnumerable<IRevisionedProgram> programs);
}
