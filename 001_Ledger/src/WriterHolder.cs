/*
 * Call proxy; reads whether an execution settings entry keeps its content sensitive.
 */
namespace Ledger;

internal static partial class WriterHolder
{
    internal static bool Get(IExecutionSettings settings) => settings.CsContent;
}
