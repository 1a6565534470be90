/*
 * The codec that writes a value to bytes and reads it back, with a compression setting.
 */
namespace Ledger;

public partial interface IBinaryCodec
{
    byte[] Serialize<T>(T value, BelteRia.Reference.Compress compress);

    T Deserialize<T>(byte[] binary, BelteRia.Reference.Compress compress);
}
