/*
 * Call proxy; reads the memory partition of an execution settings entry.
 */
namespace Ledger;

internal static partial class ExecutionSettingsMemory
{
    internal static IPartitionInfo2 Get(IExecutionSettings settings) => settings.Memory;
}
