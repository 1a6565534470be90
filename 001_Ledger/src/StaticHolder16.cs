/*
 * Call proxy; sets the write bytes of a block.
 */
namespace Ledger;

internal static partial class StaticHolder16
{
    internal static void Invoke(Block block, byte[] writeApi) => block.WriteApi = writeApi;
}
