/*
 * Call proxy; reads whether an execution settings entry keeps its meta sensitive.
 */
namespace Ledger;

internal static partial class ExecutionSettingsCsMeta
{
    internal static bool Get(IExecutionSettings settings) => settings.CsMeta;
}
