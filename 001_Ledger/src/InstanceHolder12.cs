/*
 * Call proxy; the codec of a serial provider.
 */
namespace Ledger;

internal static partial class InstanceHolder12
{
    internal static IBinaryCodec GetSerial(ISerialProvider provider) => provider.Serial;
}
