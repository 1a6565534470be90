/*
 * Call proxy; a value as a binary payload: a payload as it is, bytes or base64 text wrapped
 * in a BinaryBlob.
 */
namespace Ledger;

internal static partial class BinaryConverter
{
    internal static IBinaryPayload ToBinary(object value) => value switch
    {
        IBinaryPayload payload => payload,
        byte[] bytes => new BinaryBlob(bytes),
        _ => new BinaryBlob(value.ToString()!),
    };
}
