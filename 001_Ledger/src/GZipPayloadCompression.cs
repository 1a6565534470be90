/*
 * Call proxy; the compression of payloads written with Compress.GZip (PayloadWriter) and read
 * back (PayloadReader), done with GZipStream. MaxCompressedLength (also Get, the size of the
 * per-thread compression buffer) bounds what Compress can write for a given input length.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace Ledger;

internal static partial class GZipPayloadCompression
{
    internal static int MaxCompressedLength(int length) => length + length / 8 + 128;

    internal static int Get(int length) => MaxCompressedLength(length);

    internal static int Compress(byte[] source, int offset, int count, byte[] target, int targetOffset, int targetCount)
    {
        using var output = new MemoryStream();
        using (var gzip = new GZipStream(output, CompressionLevel.Fastest, true))
        {
            gzip.Write(source, offset, count);
        }

        if (output.Length > targetCount)
        {
            throw new ArgumentException("Target buffer too small for the compressed data", nameof(target));
        }

        output.Position = 0;
        return output.Read(target, targetOffset, (int)output.Length);
    }

    internal static int Decompress(byte[] source, int offset, int count, byte[] target, int targetOffset, int size)
    {
        using var gzip = new GZipStream(new MemoryStream(source, offset, count), CompressionMode.Decompress);
        var total = 0;
        int read;
        while (total < size && (read = gzip.Read(target, targetOffset + total, size - total)) > 0)
        {
            total += read;
        }

        return total;
    }
}
