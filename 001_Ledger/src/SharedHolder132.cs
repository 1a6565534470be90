/*
 * Call proxy; reads whether an execution settings entry waits for its import.
 */
namespace Ledger;

internal static partial class SharedHolder132
{
    internal static bool Get(IExecutionSettings settings) => settings.Wait;
}
