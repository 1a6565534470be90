/*
 * Pairs a realm identifier with an account record as its location.
 */
namespace Ledger;

public interface IRealmLocation
{
	string RealmId { get; set; }
	IAccountRecord Location { get; set; }

	int ReadHash { get; }
	string LinearId8 { get; }
}
