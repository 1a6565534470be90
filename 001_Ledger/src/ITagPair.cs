/*
 * A tag and its value with a read hash and a linear id: the same thing as IKeyValue, so it
 * extends it and adds nothing.
 */
namespace Ledger;

public partial interface ITagPair : IKeyValue
{
}
