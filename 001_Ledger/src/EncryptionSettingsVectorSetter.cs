/*
 * Call proxy; sets Vector of a EncryptionSettings from its constructor.
 */
namespace Ledger;

internal static partial class EncryptionSettingsVectorSetter
{
    internal static void Invoke(EncryptionSettings target, byte[] value) => target.Vector = value;
}
