/*
 * Call proxy; reads the bytes of a byte payload.
 */
namespace Ledger;

internal static partial class BinaryPayloadBinary
{
    internal static byte[] Apply(IBinaryPayload payload) => payload.Binary;
}
