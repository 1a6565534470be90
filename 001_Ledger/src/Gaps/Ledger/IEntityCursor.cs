/*
 * Gap: a cursor over entities.
 */
namespace Ledger;

public partial interface IEntityCursor
{
}
