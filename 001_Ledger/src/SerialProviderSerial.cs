/*
 * Call proxy; reads the codec of a serial provider.
 */
namespace Ledger;

internal static partial class SerialProviderSerial
{
    internal static IBinaryCodec Call(ISerialProvider provider) => provider.Serial;
    internal static IBinaryCodec GetSerial(ISerialProvider provider) => provider.Serial;
}
