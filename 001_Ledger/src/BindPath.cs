/*
 * A bound path, such as a span of keys.
 */
namespace Ledger;

public partial interface BindPath
{
}
