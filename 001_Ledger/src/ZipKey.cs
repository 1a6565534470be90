/*
 * The key of a stored, possibly compressed, content.
 */
namespace Ledger;

public partial interface ZipKey
{
}
