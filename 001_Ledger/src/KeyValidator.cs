/*
 * Call proxy; sets Key of a EncryptionSettings from its constructor.
 */
namespace Ledger;

internal static partial class KeyValidator
{
    internal static void Invoke(EncryptionSettings target, byte[] value) => target.Key = value;
}
