/*
 * Call proxy; reads whether an execution settings entry waits for its import.
 */
namespace Ledger;

internal static partial class ExecutionSettingsWait
{
    internal static bool Get(IExecutionSettings settings) => settings.Wait;
}
