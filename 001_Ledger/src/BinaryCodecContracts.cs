/*
 * Call proxy; the binding (contract descriptors) of a codec; ReferenceStore is the codec the code creates.
 */
namespace Ledger;

internal static partial class BinaryCodecContracts
{
    internal static BindingBase Get(IBinaryCodec codec) => ((ReferenceStore)codec).Contracts;

    internal static BindingBase Invoke(IBinaryCodec codec) => Get(codec);
}
