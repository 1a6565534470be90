/*
 * Call proxy; texts that stand for a missing value, and the message of an unknown
 * compression. Value is the text a primitive Feature is named by, the first label SearchIndex
 * compares against and the message of an unsupported primitive; null, so no label equals it.
 */
namespace Ledger;

internal static partial class PrimitiveMessage
{
    internal static readonly string Null = null;


    internal static readonly string? Value = null;

    internal static readonly string InvalidCompress = "Unknown compression.";
}
