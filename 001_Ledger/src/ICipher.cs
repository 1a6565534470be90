/*
 * Byte-array encryption contract taking key and IV on every call.
 */
namespace Ledger
{
    public interface ICipher
    {
        byte[] Encrypt(byte[] data, byte[] key, byte[] iv);
        byte[] Decrypt(byte[] data, byte[] key, byte[] iv);
    }
}
