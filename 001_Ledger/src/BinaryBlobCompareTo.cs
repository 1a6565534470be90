/*
 * Call proxy; orders a blob against a byte payload.
 */
namespace Ledger;

internal static partial class BinaryBlobCompareTo
{
    internal static int Invoke(BinaryBlob blob, IBinaryPayload other) => blob.CompareTo(other);
}
