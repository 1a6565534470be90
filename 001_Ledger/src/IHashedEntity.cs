/*
 * Declares the hash and linear identifier pair shared by ledger entities.
 */
namespace Ledger;

public interface IHashedEntity
{
	int ReadHash { get; }

	string LinearId8 { get; }
}
