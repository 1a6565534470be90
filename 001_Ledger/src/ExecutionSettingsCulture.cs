/*
 * Call proxy; reads the culture name of an execution settings entry.
 */
namespace Ledger;

internal static partial class ExecutionSettingsCulture
{
    internal static string Get(IExecutionSettings settings) => settings.Culture;
}
