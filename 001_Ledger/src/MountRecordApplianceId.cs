/*
 * Call proxy; the appliance key a mount record links its program to.
 */
namespace Ledger;

internal static partial class MountRecordApplianceId
{
    internal static string Get(IMountRecord record) => record.ApplianceId;
}
