/*
 * Symmetric encryption of export buffers, by mode.
 */
using System.Security.Cryptography;

namespace BelteRia.Client;

public static partial class Cryptography
{
    public enum Mode
    {
        Aes256Cbc
    }

    public static Cipher SelectMode(Mode mode) => mode switch
    {
        Mode.Aes256Cbc => new Cipher(CipherMode.CBC, 256),
        _ => throw new ArgumentOutOfRangeException(nameof(mode))
    };

    public sealed class Cipher
    {
        private readonly CipherMode cipherMode;
        private readonly int keySize;

        internal Cipher(CipherMode cipherMode, int keySize)
        {
            this.cipherMode = cipherMode;
            this.keySize = keySize;
        }

        /// <summary>
        /// The key must be as long as the mode's key size and the iv one block long.
        /// </summary>
        public byte[] Encrypt(byte[] data, byte[] key, byte[] iv)
        {
            using var aes = Aes.Create();
            aes.KeySize = keySize;
            aes.Mode = cipherMode;
            aes.Key = key;
            aes.IV = iv;
            using var encryptor = aes.CreateEncryptor();
            return encryptor.TransformFinalBlock(data, 0, data.Length);
        }
    }
}
