/*
 * Call proxy; reads whether an execution settings entry keeps its content sensitive.
 */
namespace Ledger;

internal static partial class ExecutionSettingsCsContent
{
    internal static bool Get(IExecutionSettings settings) => settings.CsContent;
}
