/*
 * Call proxy; reads the culture name of an execution settings entry.
 */
namespace Ledger;

internal static partial class InstanceHolder712
{
    internal static string Get(IExecutionSettings settings) => settings.Culture;
}
