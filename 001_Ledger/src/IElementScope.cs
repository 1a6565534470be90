/*
 * Scopes work on one program element with concurrency, flush and cancel operations.
 */
namespace Ledger;

public interface IElementScope
{
	long ProgramKey { get; }

	long ElementKey { get; }

	ITreeIndex Element { get; }
	/// <summary>
	/// How many records the scope holds; TransactionJob stamps each record it adds with it.
	/// </summary>
	int Index { get; }

	void Concurrency(IRecord concurrent);

	void Flush();

	void Cancel();
}
