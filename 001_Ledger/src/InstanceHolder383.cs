/*
 * Call proxy; sets Crypto of a EncryptionSettings from its constructor.
 */
namespace Ledger;

internal static partial class InstanceHolder383
{
    internal static void Invoke(EncryptionSettings target, ToggleState2 value) => target.Crypto = value;
}
