/*
 * Call proxy; reads the type registry of a codec.
 */
namespace Ledger;

internal static partial class BinaryCodecInstances
{
    internal static ITypeRegistry Call(IBinaryCodec codec) => codec.Instances;
}
