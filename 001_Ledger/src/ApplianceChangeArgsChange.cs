/*
 * Call proxy; reads the kind of an appliance change.
 */
#nullable enable
namespace Ledger;

internal static partial class ApplianceChangeArgsChange
{
    internal static Priority Get(ApplianceChangeArgs args) => args.Change;
}
