/*
 * Exposes a single settable integer count on implementing types.
 */
namespace Ledger;

public interface ICounted
{
	int Count { get; set; }
}
