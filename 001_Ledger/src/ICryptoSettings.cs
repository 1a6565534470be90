/*
 * Holds a crypto toggle with key and vector bytes, plus hash and identifier.
 */
namespace Ledger;

public interface ICryptoSettings
{
	ToggleState2 Crypto { get; set; }

	byte[] Key { get; set; }

	byte[] Vector { get; set; }

	int ReadHash { get; }

	string LinearId8 { get; }
}
