/*
 * Call proxy; reads the id (text) of an execution settings entry.
 */
namespace Ledger;

internal static partial class SortDefaults
{
    internal static string Get(IExecutionSettings settings) => settings.LinearId8;
}
