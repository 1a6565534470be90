using System;

namespace Ledger;

/// <summary>
/// Per-thread byte buffer, allocated on first use.
/// </summary>
public static class ThreadBuffers
{
    /// <summary>
    /// Buffer of the current thread.
    /// </summary>
    [ThreadStatic]
    private static byte[]? _defaultBuffer;

    /// <summary>
    /// Buffer of the current thread.
    /// </summary>
    /// <returns>Byte array.</returns>
    public static byte[] GetBuffer()
    {
        byte[]? buffer = _defaultBuffer;
        if (buffer is null)
        {
            buffer = BufferFactory.Allocate(EmbeddedData.ReadInt32(33312));
            _defaultBuffer = buffer;
        }

        return buffer;
    }
}
