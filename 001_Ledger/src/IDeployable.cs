/*
 * A stage that a writer is created for.
 */
namespace Ledger;

public partial interface IDeployable
{
}
