/*
 * Scopes work on one program element with concurrency, flush and cancel operations.
 */
namespace Ledger;

public interface IElementScope
{
	long ProgramKey { get; }

	long ElementKey { get; }

	ITreeIndex Element { get; }

	void Concurrency(IRecord concurrent);

	void Flush();

	void Cancel();
}
