/*
 * Call proxy; a descriptor's code from three id keys (namespace/base, class/operation,
 * group/scope, in the callers' order), and the field-id checksum under the names EventLog uses.
 * Combine hashes the keys' bytes with Hash, so equal ids always give equal codes.
 */
namespace Ledger;

internal static partial class ByteHelper
{
    internal static int Combine(long first, long second, long third)
    {
        var bytes = new byte[24];
        System.BitConverter.GetBytes(first).CopyTo(bytes, 0);
        System.BitConverter.GetBytes(second).CopyTo(bytes, 8);
        System.BitConverter.GetBytes(third).CopyTo(bytes, 16);
        return Hash(bytes);
    }

    internal static int Checksum(byte[] data) => Hash(data);

    internal static int FromBytes(byte[] data) => Hash(data);
}
