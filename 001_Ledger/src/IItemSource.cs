/*
 * A source of items grouped under a label.
 */
namespace Ledger;

public partial interface IItemSource
{
}
