/*
 * The reads and writes of LookupTables that the serializers call, in the MessagePack format
 * its tables decode. A read takes the reader its table holds for the format code at offset and
 * reports the bytes it took; State tells the kind of value a code starts. A write puts the
 * shortest form of its value at offset, grows the buffer (passed by ref) when it is too small,
 * and returns the bytes it wrote.
 */
using System;
using System.Text;

namespace Ledger
{
    public static partial class LookupTables
    {
        internal static LogState State(byte[] buffer, int offset)
        {
            var code = buffer[offset];
            if (code <= 0x7f || code >= 0xe0 || (code >= 0xcc && code <= 0xd3)) return LogState.Created;
            if (code <= 0x8f || code == 0xde || code == 0xdf) return LogState.Aborted;
            if (code <= 0x9f || code == 0xdc || code == 0xdd) return LogState.Committed;
            if (code <= 0xbf || (code >= 0xd9 && code <= 0xdb)) return LogState.Locked;
            switch (code)
            {
                case 0xc0: return LogState.Opened;
                case 0xc2:
                case 0xc3: return LogState.Closed;
                case 0xc4:
                case 0xc5:
                case 0xc6: return LogState.Unlocked;
                case 0xca:
                case 0xcb: return LogState.Flushed;
                case 0xc1: return LogState.Unset;
                default: return LogState.Recovered;
            }
        }

        internal static LogState ReadVersion(byte[] buffer, int offset) => State(buffer, offset);

        internal static bool IsEmpty(byte[] buffer, int offset) => buffer[offset] == 0xc0;

        internal static uint ReadLength(byte[] buffer, int offset, out int readSize) => entries02[buffer[offset]].ReadUInt(buffer, offset, out readSize);

        internal static bool ReadBoolean(byte[] buffer, int offset, out int readSize)
        {
            readSize = 1;
            return entries03[buffer[offset]].Evaluate();
        }

        internal static byte ReadUInt8(byte[] buffer, int offset, out int readSize) => entries04[buffer[offset]].ReadByte(buffer, offset, out readSize);

        internal static byte[] ReadBytes(byte[] buffer, int offset, out int readSize) => entries05[buffer[offset]].Transform(buffer, offset, out readSize);

        internal static sbyte ReadInt8(byte[] buffer, int offset, out int readSize) => entries07[buffer[offset]].ReadSignedByte(buffer, offset, out readSize);

        internal static float ReadSingle(byte[] buffer, int offset, out int readSize) => entries08[buffer[offset]].ReadSingle(buffer, offset, out readSize);

        internal static double ReadDouble(byte[] buffer, int offset, out int readSize) => entries09[buffer[offset]].Read(buffer, offset, out readSize);

        internal static short ReadInt16(byte[] buffer, int offset, out int readSize) => entries10[buffer[offset]].ReadInt16(buffer, offset, out readSize);

        internal static int ReadInt32(byte[] buffer, int offset, out int readSize) => entries11[buffer[offset]].ReadInt(buffer, offset, out readSize);

        internal static int ReadVarInt(byte[] buffer, int offset, out int readSize) => ReadInt32(buffer, offset, out readSize);

        internal static long ReadInt64(byte[] buffer, int offset, out int readSize) => entries12[buffer[offset]].ReadInt64(buffer, offset, out readSize);

        internal static ushort ReadUInt16(byte[] buffer, int offset, out int readSize) => entries13[buffer[offset]].ReadUShort(buffer, offset, out readSize);

        internal static uint ReadUInt32(byte[] buffer, int offset, out int readSize) => entries14[buffer[offset]].ReadUInt32(buffer, offset, out readSize);

        internal static ulong ReadUInt64(byte[] buffer, int offset, out int readSize) => entries15[buffer[offset]].ReadUInt64(buffer, offset, out readSize);

        internal static string ReadString(byte[] buffer, int offset, out int readSize) => entries16[buffer[offset]].ReadString(buffer, offset, out readSize);

        internal static PayloadHeader ReadExtension(byte[] buffer, int offset, out int readSize) => entries19[buffer[offset]].ReadHeader(buffer, offset, out readSize);

        internal static PayloadHeader ReadHeader(byte[] buffer, int offset, out int readSize) => ReadExtension(buffer, offset, out readSize);

        internal static DateTime ReadTimestamp(byte[] buffer, int offset, out int readSize) => entries20[buffer[offset]].ReadTimestamp(buffer, offset, out readSize);

        /// <summary>The first count bytes of buffer, as a new array.</summary>
        internal static byte[] ToArray(byte[] buffer, int count)
        {
            var result = new byte[count];
            Buffer.BlockCopy(buffer, 0, result, 0, count);
            return result;
        }

        internal static byte[] Copy(byte[] buffer, int count) => ToArray(buffer, count);

        internal static byte[] Trim(byte[] buffer, int count) => ToArray(buffer, count);

        internal static int WriteNull(ref byte[] buffer, int offset) => Put(ref buffer, offset, 0xc0);

        internal static int Append(ref byte[] buffer, int offset) => WriteNull(ref buffer, offset);

        internal static int WriteBoolean(ref byte[] buffer, int offset, bool value) => Put(ref buffer, offset, value ? (byte)0xc3 : (byte)0xc2);

        /// <summary>An array header announcing count values.</summary>
        internal static int WriteCount(ref byte[] buffer, int offset, int count)
        {
            if (count <= 15) return Put(ref buffer, offset, (byte)(0x90 | count));
            return count <= ushort.MaxValue ? Put(ref buffer, offset, 0xdc, (ulong)count, 2) : Put(ref buffer, offset, 0xdd, (ulong)count, 4);
        }

        internal static int Append(ref byte[] buffer, int offset, int count) => WriteCount(ref buffer, offset, count);

        internal static int WriteSByte(ref byte[] buffer, int offset, sbyte value) => WriteInt64(ref buffer, offset, value);

        internal static int WriteInt16(ref byte[] buffer, int offset, short value) => WriteInt64(ref buffer, offset, value);

        internal static int WriteInt32(ref byte[] buffer, int offset, int value) => WriteInt64(ref buffer, offset, value);

        internal static int WriteInt64(ref byte[] buffer, int offset, long value)
        {
            if (value >= 0) return WriteUInt64(ref buffer, offset, (ulong)value);
            if (value >= -32) return Put(ref buffer, offset, unchecked((byte)value));
            if (value >= sbyte.MinValue) return Put(ref buffer, offset, 0xd0, unchecked((ulong)value), 1);
            if (value >= short.MinValue) return Put(ref buffer, offset, 0xd1, unchecked((ulong)value), 2);
            if (value >= int.MinValue) return Put(ref buffer, offset, 0xd2, unchecked((ulong)value), 4);
            return Put(ref buffer, offset, 0xd3, unchecked((ulong)value), 8);
        }

        internal static int WriteByte(ref byte[] buffer, int offset, byte value) => WriteUInt64(ref buffer, offset, value);

        internal static int WriteChar(ref byte[] buffer, int offset, char value) => WriteUInt64(ref buffer, offset, value);

        internal static int WriteUInt16(ref byte[] buffer, int offset, ushort value) => WriteUInt64(ref buffer, offset, value);

        internal static int WriteUInt32(ref byte[] buffer, int offset, uint value) => WriteUInt64(ref buffer, offset, value);

        internal static int WriteUInt64(ref byte[] buffer, int offset, ulong value)
        {
            if (value <= 0x7f) return Put(ref buffer, offset, (byte)value);
            if (value <= byte.MaxValue) return Put(ref buffer, offset, 0xcc, value, 1);
            if (value <= ushort.MaxValue) return Put(ref buffer, offset, 0xcd, value, 2);
            if (value <= uint.MaxValue) return Put(ref buffer, offset, 0xce, value, 4);
            return Put(ref buffer, offset, 0xcf, value, 8);
        }

        /// <summary>Always the five-byte int32 form, so a header reserved ahead of the data fits it.</summary>
        internal static int WriteVarInt(ref byte[] buffer, int offset, int value) => Put(ref buffer, offset, 0xd2, unchecked((ulong)value), 4);

        internal static int WriteSingle(ref byte[] buffer, int offset, float value) =>
            Put(ref buffer, offset, 0xca, (uint)BitConverter.ToInt32(BitConverter.GetBytes(value), 0), 4);

        internal static int WriteDouble(ref byte[] buffer, int offset, double value) =>
            Put(ref buffer, offset, 0xcb, unchecked((ulong)BitConverter.DoubleToInt64Bits(value)), 8);

        internal static int WriteString(ref byte[] buffer, int offset, string? value)
        {
            if (value == null) return WriteNull(ref buffer, offset);
            var bytes = Encoding.UTF8.GetBytes(value);
            int header;
            if (bytes.Length <= 31) header = Put(ref buffer, offset, (byte)(0xa0 | bytes.Length));
            else if (bytes.Length <= byte.MaxValue) header = Put(ref buffer, offset, 0xd9, (ulong)bytes.Length, 1);
            else if (bytes.Length <= ushort.MaxValue) header = Put(ref buffer, offset, 0xda, (ulong)bytes.Length, 2);
            else header = Put(ref buffer, offset, 0xdb, (ulong)bytes.Length, 4);
            return header + PutBytes(ref buffer, offset + header, bytes);
        }

        internal static int WriteBytes(ref byte[] buffer, int offset, byte[]? value)
        {
            if (value == null) return WriteNull(ref buffer, offset);
            int header;
            if (value.Length <= byte.MaxValue) header = Put(ref buffer, offset, 0xc4, (ulong)value.Length, 1);
            else if (value.Length <= ushort.MaxValue) header = Put(ref buffer, offset, 0xc5, (ulong)value.Length, 2);
            else header = Put(ref buffer, offset, 0xc6, (ulong)value.Length, 4);
            return header + PutBytes(ref buffer, offset + header, value);
        }

        /// <summary>The header of an extension of the given type code whose data is length bytes.</summary>
        internal static int WriteHeader(ref byte[] buffer, int offset, sbyte typeCode, int length)
        {
            int written;
            switch (length)
            {
                case 1: written = Put(ref buffer, offset, 0xd4); break;
                case 2: written = Put(ref buffer, offset, 0xd5); break;
                case 4: written = Put(ref buffer, offset, 0xd6); break;
                case 8: written = Put(ref buffer, offset, 0xd7); break;
                case 16: written = Put(ref buffer, offset, 0xd8); break;
                default:
                    written = length <= byte.MaxValue ? Put(ref buffer, offset, 0xc7, (ulong)length, 1)
                        : length <= ushort.MaxValue ? Put(ref buffer, offset, 0xc8, (ulong)length, 2)
                        : Put(ref buffer, offset, 0xc9, (ulong)length, 4);
                    break;
            }

            return written + Put(ref buffer, offset + written, unchecked((byte)typeCode));
        }

        /// <summary>A timestamp extension (type -1) of 12 bytes: nanoseconds, then seconds since the Unix epoch.</summary>
        internal static int WriteDateTime(ref byte[] buffer, int offset, DateTime value)
        {
            var ticks = value.ToUniversalTime().Ticks - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;
            var seconds = ticks / TimeSpan.TicksPerSecond;
            var remainder = ticks % TimeSpan.TicksPerSecond;
            if (remainder < 0)
            {
                remainder += TimeSpan.TicksPerSecond;
                seconds--;
            }

            var header = WriteHeader(ref buffer, offset, -1, 12);
            var nanos = PutBig(ref buffer, offset + header, (ulong)(remainder * 100), 4);
            return header + nanos + PutBig(ref buffer, offset + header + nanos, unchecked((ulong)seconds), 8);
        }

        static int Put(ref byte[] buffer, int offset, byte code)
        {
            Ensure(ref buffer, offset, 1);
            buffer[offset] = code;
            return 1;
        }

        /// <summary>A code followed by the low size bytes of value, most significant first.</summary>
        static int Put(ref byte[] buffer, int offset, byte code, ulong value, int size) =>
            Put(ref buffer, offset, code) + PutBig(ref buffer, offset + 1, value, size);

        static int PutBig(ref byte[] buffer, int offset, ulong value, int size)
        {
            Ensure(ref buffer, offset, size);
            for (var i = size - 1; i >= 0; i--)
            {
                buffer[offset + i] = unchecked((byte)value);
                value >>= 8;
            }

            return size;
        }

        static int PutBytes(ref byte[] buffer, int offset, byte[] bytes)
        {
            Ensure(ref buffer, offset, bytes.Length);
            Buffer.BlockCopy(bytes, 0, buffer, offset, bytes.Length);
            return bytes.Length;
        }

        static void Ensure(ref byte[] buffer, int offset, int size)
        {
            if (offset + size > buffer.Length)
            {
                Array.Resize(ref buffer, Math.Max(buffer.Length * 2, offset + size));
            }
        }
    }
}
