/*
 * Call proxy; sets the write bytes of a block.
 */
namespace Ledger;

internal static partial class BlockWriteApiSetter
{
    internal static void Invoke(Block block, byte[] writeApi) => block.WriteApi = writeApi;
}
