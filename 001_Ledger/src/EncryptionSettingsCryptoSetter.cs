/*
 * Call proxy; sets Crypto of a EncryptionSettings from its constructor.
 */
namespace Ledger;

internal static partial class EncryptionSettingsCryptoSetter
{
    internal static void Invoke(EncryptionSettings target, ToggleState2 value) => target.Crypto = value;
}
