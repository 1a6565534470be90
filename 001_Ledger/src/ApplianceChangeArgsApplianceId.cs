/*
 * Call proxy; reads the id of the appliance (planner) that changed.
 */
#nullable enable
namespace Ledger;

internal static partial class ApplianceChangeArgsApplianceId
{
    internal static global::BelteRia.Identity.ShortId Get(ApplianceChangeArgs args) => args.ApplianceId;
}
