/*
 * Describes a keyed entry with an origin, subject and ordinal, which can be reconciled against an
 * origin given as a string.
 */
namespace Ledger;

public interface IOrdinalEntry
{
	int Key { get; set; }
	int Origin { get; set; }
	string Subject { get; set; }
	int Ordinal { get; set; }
	int ReadHash { get; }
	string LinearId8 { get; }
	bool IsOrdinal();
	void Reconcile(string origin);

}
