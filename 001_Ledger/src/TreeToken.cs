/*
 * Call proxy; reads whether an execution settings entry keeps its meta sensitive.
 */
namespace Ledger;

internal static partial class TreeToken
{
    internal static bool Get(IExecutionSettings settings) => settings.CsMeta;
}
