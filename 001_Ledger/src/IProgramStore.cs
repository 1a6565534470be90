/*
 * Stores program elements at three levels, keyed first by program, then element, then record, with
 * insert and find at each level.
 */
namespace Ledger;

public interface IProgramStore
{
	IElementTable Insert(long programKey);

	/// <summary>
	/// Finds program element associated with program key
	/// </summary>
	IElementTable? Find(long programKey);

	/// <summary>
	/// Ensures an element identifier associated with program key
	/// </summary>
	ITreeIndex Ensure(long programKey, long elementKey);

	/// <summary>
	/// Inserts an operation record at the full program, element and record key path.
	/// </summary>
	void Insert
		(long programKey,
		long elementKey,
		long recordKey,
		IOperationRecord version);

	/// <summary>
	/// The nullable result lets a lookup miss for the given key triple.
	/// </summary>
	IVersionCursor? Find
		(long programKey,
		long elementKey,
		long recordKey);
}
