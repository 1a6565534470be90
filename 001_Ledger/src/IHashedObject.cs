/*
 * A read hash and a linear id: the same pair as IHashedEntity, so it extends it and adds
 * nothing.
 */
namespace Ledger;

public partial interface IHashedObject : IHashedEntity
{
}
