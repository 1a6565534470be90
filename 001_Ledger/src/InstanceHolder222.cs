/*
 * Call proxy; orders a blob against a byte payload.
 */
namespace Ledger;

internal static partial class InstanceHolder222
{
    internal static int Invoke(BinaryBlob blob, IBinaryPayload other) => blob.CompareTo(other);
}
