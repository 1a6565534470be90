/*
 * Binds a program to a graph through a read API, optionally reloading, under a cancellation token.
 */
namespace Ledger;

using System.Threading;
using BelteRia.Identity;
using BelteRia.Bind.Interfaces;

public interface IProgramBinding
{
	ShortId ProgramId { get; }

	bool IsReadOnly { get; }

	BelteRia.Reference.Track Track { get; }

	IGraph Bind(IReadApi api, CancellationToken cancellationToken);

	IGraph Bind(IReadApi api, bool reload, CancellationToken cancellationToken);
}
