/*
 * Gap: the settings of an execution.
 */
namespace Ledger;

public partial interface IExecutionSettings
{
}
