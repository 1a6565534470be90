/*
 * Call proxy; views a value as a byte payload, or gives null.
 */
namespace Ledger;

internal static partial class PayloadCast
{
    internal static IBinaryPayload? TryCast(object value) => value as IBinaryPayload;
}
