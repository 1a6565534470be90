/*
 * Gap: the base contract of a filter link.
 */
namespace Ledger;

public partial interface FilterLinkBase
{
}
