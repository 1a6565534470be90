/*
 * Call proxy; views an object as the stream it is.
 */
namespace Ledger;

internal static partial class StreamCaster
{
    internal static System.IO.Stream ToStream(object value) => (System.IO.Stream)value;
}
