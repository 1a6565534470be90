/*
 * Gap: the text collation of a program, which TypedField orders string keys with.
 */
namespace Ledger;

public partial interface IEntityCursor
{
    Collation GetCollation();
}
