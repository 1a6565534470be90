/*
 * A runner of scheduled jobs.
 */
namespace Ledger;

public partial interface IJobRunner
{
}
