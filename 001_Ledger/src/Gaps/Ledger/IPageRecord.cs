/*
 * Gap: a page record that belongs to a set of settings.
 */
namespace Ledger;

public partial interface IPageRecord
{
}
