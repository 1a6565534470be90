/*
 * Call proxy; reads the codec of a serial provider.
 */
namespace Ledger;

internal static partial class BufferDefaults
{
    internal static IBinaryCodec Call(ISerialProvider provider) => provider.Serial;
}
