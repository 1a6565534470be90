using System;

namespace Ledger;

/// <summary>
/// Reads payloads, decompressing them when marked as compressed.
/// </summary>
internal static class PayloadReader
{
    /// <summary>
    /// Deserialize payload.
    /// </summary>
    /// <param name="output">Payload bytes.</param>
    /// <param name="binding">Binding options.</param>
    /// <param name="registry">Type registry.</param>
    /// <typeparam name="T">Type of return.</typeparam>
    /// <returns>Instance of T.</returns>
    public static T? Deserialize<T>(byte[] output,
        BindingBase binding,
        ITypeRegistry registry)
    {
        return DeserializeSegment<T>(new ArraySegment<byte>(output, 0, output.Length),
            binding,
            registry);
    }

    /// <summary>
    /// Deserialize binary data.
    /// </summary>
    /// <param name="buffer">Array segment value.</param>
    /// <param name="binding">Binding options.</param>
    /// <param name="registry">Type registry.</param>
    /// <typeparam name="T">Type of data.</typeparam>
    /// <returns>Data instance.</returns>
    private static T? DeserializeSegment<T>(ArraySegment<byte> buffer,
        BindingBase binding,
        ITypeRegistry registry)
    {
        if ((byte)LookupTables.ReadVersion(buffer.Array!, buffer.Offset) == EmbeddedData.ReadInt32(33328))
        {
            PayloadHeader header = LookupTables.ReadHeader(buffer.Array!, buffer.Offset, out int length);
            if (PayloadHeaderTypeCode.Invoke(ref header) == EmbeddedData.ReadInt32(33332))
            {
                int position = buffer.Offset + length;
                int size = LookupTables.ReadVarInt(buffer.Array!, position, out length);
                position += length;
                byte[] bytes = ThreadLocalBuffers.GetThreadBuffer();
                if (bytes.Length < size)
                {
                    bytes = BufferFactory.Allocate(size);
                }

                int count = buffer.Count + buffer.Offset - position;
                _ = GZipPayloadCompression.Decompress(buffer.Array!, position, count, bytes,
                    EmbeddedData.ReadInt32(33336), size);
                return ObjectDeserializer.Deserialize<T>(bytes, binding, registry);
            }
        }

        return ObjectDeserializer.Deserialize<T>(buffer.Array!, binding, registry);
    }
}

/// <summary>
/// Writes payloads, compressing them above a size threshold.
/// </summary>
internal static class PayloadWriter
{
    /// <summary>
    /// Serialize value to a payload.
    /// </summary>
    /// <param name="value">Value to write.</param>
    /// <param name="binding">Binding options.</param>
    /// <typeparam name="T">Type of value.</typeparam>
    /// <returns>Byte array.</returns>
    internal static byte[] Serialize<T>(T value, BindingBase binding)
    {
        if (value is null)
        {
            return Array.Empty<byte>();
        }

        ArraySegment<byte> segment = SerializeSegment(value, binding);
        return LookupTables.Copy(segment.Array!, segment.Count);
    }

    /// <summary>
    /// Serialize value to an array segment.
    /// </summary>
    /// <param name="value">Value to write.</param>
    /// <param name="binding">Binding options.</param>
    /// <typeparam name="T">Type of value.</typeparam>
    /// <returns>Array segment of bytes.</returns>
    private static ArraySegment<byte> SerializeSegment<T>(T value, BindingBase binding)
    {
        return CompressSegment(PayloadSerializer.SerializeToSegment(value, binding));
    }

    /// <summary>
    /// Compress the segment behind a header when it is large enough.
    /// </summary>
    /// <param name="buffer">Array segment value type.</param>
    /// <returns>Array segment of bytes.</returns>
    private static ArraySegment<byte> CompressSegment(ArraySegment<byte> buffer)
    {
        if (buffer.Count < EmbeddedData.ReadInt32(33340))
        {
            return buffer;
        }

        int index = EmbeddedData.ReadInt32(33344);
        byte[] snapshot = ThreadLocalBuffers.GetThreadBuffer();
        int maxLength = GZipPayloadCompression.MaxCompressedLength(buffer.Count);
        if (snapshot.Length + EmbeddedData.ReadInt32(33348) + EmbeddedData.ReadInt32(33352) < maxLength)
        {
            snapshot = BufferFactory.Allocate(EmbeddedData.ReadInt32(33356) + maxLength);
        }

        int headerIndex = index;
        index += EmbeddedData.ReadInt32(33360);
        int written = GZipPayloadCompression.Compress(buffer.Array!, buffer.Offset, buffer.Count, snapshot, index,
            snapshot.Length - index);
        headerIndex += LookupTables.WriteHeader(ref snapshot, headerIndex,
            (sbyte)EmbeddedData.ReadInt32(33364), written + EmbeddedData.ReadInt32(33368));
        _ = LookupTables.WriteVarInt(ref snapshot, headerIndex, buffer.Count);
        return new ArraySegment<byte>(snapshot, EmbeddedData.ReadInt32(33372),
            EmbeddedData.ReadInt32(33376) + written);
    }
}
