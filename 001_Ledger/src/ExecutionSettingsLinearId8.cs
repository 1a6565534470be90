/*
 * Call proxy; reads the id (text) of an execution settings entry.
 */
namespace Ledger;

internal static partial class ExecutionSettingsLinearId8
{
    internal static string Get(IExecutionSettings settings) => settings.LinearId8;
}
