/*
 * Loads one embedded manifest resource, strips its header, optionally DES-decrypts and
 * deflate-decompresses it, and keeps the result as a shared byte table. Every other type reads its
 * numeric constants from that table by fixed byte offset. DepthNode uses those constants for
 * indent widths and newline flags when it renders itself and its children as tab-indented text.
 * TriggerRule and TriggerReference mostly hold plain field values, but their static get_Kind
 * values also come from the table. The runtime runs EmbeddedData's static constructor before the
 * first read, so decoding always finishes before any constant is used.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using System.IO.Compression;

namespace Ledger
{
    internal sealed class EmbeddedData
    {
        /// <summary>
        /// Filled once by the static constructor and shared by every read helper. An offset too
        /// close to the end for the value's width makes BitConverter throw.
        /// </summary>
        internal static readonly byte[] ResourceData;
        internal readonly int DataOffset;
        internal readonly int DataLength;

        static EmbeddedData()
        {
            if (ResourceData == null)
            {
                // The resource name is stored Base64-encoded and turned back into text as UTF-8
                // before the lookup.
                string a = "TGluZWFyQmFzZS5CaW5kLkh5cGVyJQ==";
                byte[] b = System.Convert.FromBase64String(a);
                a = System.Text.Encoding.UTF8.GetString(b, 0, b.Length);
                System.IO.Stream e = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(a);
                // Decoding tries the locked path first and falls back to an unlocked attempt if
                // that throws.
                ResourceData = ResourceDecoder.DecodeWithFallback(97L, e);
            }
        }

        public EmbeddedData() { }

        /// <summary>
        /// All four readers use the platform's byte order, which is little-endian on the usual .NET
        /// targets.
        /// </summary>
        internal static int ReadInt32(int a) =>
            System.BitConverter.ToInt32(ResourceData, a);

        internal static long ReadInt64(int a) =>
            System.BitConverter.ToInt64(ResourceData, a);

        internal static float ReadSingle(int a) =>
            System.BitConverter.ToSingle(ResourceData, a);

        internal static double ReadDouble(int a) =>
            System.BitConverter.ToDouble(ResourceData, a);

        /// <summary>
        /// Reads a length prefix at offset b, then copies that many bytes from just after the
        /// prefix into a. A top bit of 0 gives a one-byte length; 0x05 means 5 bytes, starting at
        /// b+1. A top pair of 10 gives two bytes; 0x81 0x02 gives (0x01&lt;&lt;8)|0x02 = 258,
        /// starting at b+2. A top pair of 11 gives a four-byte length holding 30 bits.
        /// </summary>
        internal static void CopyPrefixedBlock(System.Array a, int b)
        {
            int e = 0;
            if ((ResourceData[b] & 0x80) == 0)
            {
                e = ResourceData[b];
                b += 1;
            }
            else if ((ResourceData[b] & 0x40) == 0)
            {
                e = (ResourceData[b] & ~0x80) << 8;
                e |= ResourceData[b + 1];
                b += 2;
            }
            else
            {
                e = (ResourceData[b] & ~0xc0) << 24;
                e |= ResourceData[b + 1] << 16;
                e |= ResourceData[b + 2] << 8;
                e |= ResourceData[b + 3];
                b += 4;
            }
            // An empty block returns without copying. BlockCopy counts bytes rather than elements,
            // so a must be an array of a primitive type.
            if (e < 1) return;
            System.Buffer.BlockCopy(ResourceData, b, a, 0, e);
        }
    }

    [AccessLevel((byte)1)]
    [Access((byte)0)]
    public sealed class DepthNode : ITreeNode
    {
        /// <summary>
        /// This is the only mutable field, and Render overwrites it on every call.
        /// </summary>
        private int level;
        private readonly byte depth;
        private readonly char letter;
        private readonly long count;
        private readonly System.Collections.Generic.ICollection<ITreeNode> dense;

        public DepthNode(byte a, char b, long e, System.Collections.Generic.ICollection<ITreeNode> k)
        {
            depth = a;
            letter = b;
            count = e;
            dense = k;
        }

        public byte Depth => depth;

        public char Letter => letter;

        public long Count => count;

        public System.Collections.Generic.ICollection<ITreeNode> Dense => dense;

        public string Render()
        {
            // The level is DepthNodeDepth's result minus a table constant. It sets the leading
            // indent and also appears as the number in the header text.
            level = DepthNodeDepth.Invoke(this);
            level -= EmbeddedData.ReadInt32(516);
            string a = $"{Indent(level, EmbeddedData.ReadInt32(528) != 0)}Depth {level}     '{DepthNodeLetter.Invoke(this)}'      {CountHolder.Invoke(this)}{Indent(EmbeddedData.ReadInt32(532), EmbeddedData.ReadInt32(536) != 0)}";
            // With no children, the result is the header prefixed by an indent and a space.
            // Otherwise each child's rendered text is appended, and a null child adds
            // PrimitiveMessage.Null.
            if (DepthNodeDense.Invoke(this).Count == 0)
                return string.Concat(Indent(level, EmbeddedData.ReadInt32(540) != 0), " ", a);
            foreach (ITreeNode k in DepthNodeDense.Invoke(this))
                a = string.Concat(a, k == null ? PrimitiveMessage.Null : k is DepthNode d ? d.Render() : k.ToString());
            return string.Concat(a, Indent(EmbeddedData.ReadInt32(544), EmbeddedData.ReadInt32(548) != 0));
        }

        /// <summary>
        /// Adds one tab per step, counting from a table start value up to count, so a count at or
        /// below the start gives no tabs.
        /// </summary>
        private static string Indent(int count, bool newLine = default)
        {
            string e = System.String.Empty;
            for (byte k = (byte)EmbeddedData.ReadInt32(552); k < count; k = (byte)(k + EmbeddedData.ReadInt32(556)))
                e = string.Concat(e, "\t");
            if (!newLine) return e;
            // With newLine set, only a carriage return goes before the tabs, not a line feed.
            return string.Concat("\r", e);
        }
    }

    /// <summary>
    /// Decoding state is static, so every call reuses the same two MemoryStreams.
    /// </summary>
    internal sealed class ResourceDecoder
    {
        private static readonly object syncRoot;
        private static readonly int decryptCapacity;
        private static readonly int inflateCapacity;
        private static readonly System.IO.MemoryStream decryptBuffer;
        private static readonly System.IO.MemoryStream inflateBuffer;
        private static readonly byte dataOffset;

        static ResourceDecoder()
        {
            decryptBuffer = UnsetStream.Null;
            inflateBuffer = UnsetStream.Null;
            decryptCapacity = 0x7fffffff;
            inflateCapacity = unchecked((int)0x80000000);
            decryptBuffer = new System.IO.MemoryStream(0);
            inflateBuffer = new System.IO.MemoryStream(0);
            syncRoot = new System.Object();
        }

        public ResourceDecoder() { }

        private static string GetAssemblyName(System.Reflection.Assembly a)
        {
            // Returns the simple name, which is the text before the first comma, or the whole name
            // when there is no comma.
            string b = a.FullName;
            int e = b.IndexOf(',');
            if (e >= 0) b = b.Substring(0, e);
            return b;
        }

        /// <summary>
        /// Reads the token from the assembly's full name as 16 hex digits. A missing token, or one
        /// that starts with n or N, gives UnsetBytes.Null; any exception gives null.
        /// </summary>
        private static byte[] GetPublicKeyToken(System.Reflection.Assembly a)
        {
            try
            {
                string b = a.FullName;
                int e = b.IndexOf("PublicKeyToken=");
                if (e < 0)
                {
                    e = b.IndexOf("publickeytoken=");
                }
                if (e < 0) return UnsetBytes.Null;
                // 15 is the length of "PublicKeyToken=".
                e += 15;
                if (b[e] == 'n' || b[e] == 'N') return UnsetBytes.Null;
                string k = b.Substring(e, 16);
                long l = long.Parse(k, System.Globalization.NumberStyles.HexNumber);
                byte[] m = System.BitConverter.GetBytes(l);
                // The reversal makes the byte order match the hex text: "0123456789abcdef" becomes
                // 01 23 45 67 89 ab cd ef.
                Array.Reverse(m);
                return m;
            }
            catch { }
            return null;
        }

        internal static byte[] DecodeSynchronized(System.IO.Stream a)
        {
            byte[] b;
            // The lock serializes use of the shared static buffers.
            lock (syncRoot) b = DecodeStream(97L, a);
            return b;
        }

        internal static byte[] DecodeWithFallback(long a, System.IO.Stream b)
        {
            try { return DecodeSynchronized(b); }
            catch { return DecodeStream(97L, b); }
        }

        /// <summary>
        /// Layout: three skipped bytes, one flag byte, then the payload. Inverted, bit 2 of the
        /// flag selects DES and bit 8 selects deflate. For example, a flag byte of 0xF5 becomes
        /// 0xFF0A, which has both bits set. Argument a is not read.
        /// </summary>
        internal static byte[] DecodeStream(long a, object b)
        {
            System.IO.Stream e = StreamCaster.ToStream(b);
            System.IO.Stream k = e;
            System.IO.MemoryStream l = UnsetStream.Null;
            // The loop runs for m = 1, 2, 3, skipping three bytes.
            for (int m = 1; m < 1 + 9 - 6; m++) e.ReadByte();
            ushort n = (ushort)e.ReadByte();
            n = (ushort)~n;
            if ((n & 2) != 0)
            {
                System.Security.Cryptography.DESCryptoServiceProvider o = new System.Security.Cryptography.DESCryptoServiceProvider();
                byte[] p = BufferFactory.Create(8);
                // The IV comes first, then the key, each 8 bytes. When every key byte read is
                // zero, the assembly's public key token is used as the key instead.
                e.Read(p, 0, 8);
                o.IV = p;
                byte[] q = BufferFactory.Create(8);
                e.Read(q, 0, 8);
                bool r = true;
                foreach (byte s in q)
                {
                    if (s != 0) { r = false; break; }
                }
                if (r) q = GetPublicKeyToken(System.Reflection.Assembly.GetExecutingAssembly());
                o.Key = q;
                if (decryptBuffer == default)
                    if (decryptCapacity == 0x7fffffff) decryptBuffer.Capacity = (int)e.Length;
                    else decryptBuffer.Capacity = decryptCapacity;
                decryptBuffer.Position = 1 - 1;
                System.Security.Cryptography.ICryptoTransform t = o.CreateDecryptor();
                int u = t.InputBlockSize;
                int aw = t.OutputBlockSize;
                byte[] v = BufferFactory.Create(t.OutputBlockSize);
                byte[] w = BufferFactory.Create(t.InputBlockSize);
                int x = (int)e.Position;
                // Whole blocks are decrypted while more than one block's worth remains. The last
                // block goes to TransformFinalBlock, which removes DES's default PKCS7 padding.
                while (x + u < e.Length)
                {
                    int bc = e.Read(w, 0, u);
                    int y = t.TransformBlock(w, 0, u, v, 0);
                    decryptBuffer.Write(v, 0, y);
                    x += u;
                }
                int bk = e.Read(w, 0, (int)(e.Length - x));
                byte[] z = t.TransformFinalBlock(w, 0, (int)(e.Length - x));
                decryptBuffer.Write(z, 0, (int)ByteArrayUtility.Length(z));
                // Pointing k at the decrypted buffer lets the deflate step read plaintext from its
                // start rather than the encrypted source.
                k = decryptBuffer;
                k.Position = 1 - 1;
                l = decryptBuffer;
            }
            if ((n & 8) != 0)
            {
                if (inflateBuffer == default)
                    if (inflateCapacity == unchecked((int)0x80000000)) inflateBuffer.Capacity = (int)k.Length * 2;
                    else inflateBuffer.Capacity = inflateCapacity;
                inflateBuffer.Position = 1 - 1;
                // The deflate step reads either the source stream, positioned after the header, or
                // the decrypted buffer.
                System.IO.Compression.DeflateStream aa = new System.IO.Compression.DeflateStream(k, System.IO.Compression.CompressionMode.Decompress);
                int ab = 1000;
                byte[] ad = BufferFactory.Create(ab);
                int ac;
                do
                {
                    ac = aa.Read(ad, 0, ab);
                    if (ac > 0) inflateBuffer.Write(ad, 0, ac);
                } while (ac >= ab);
                l = inflateBuffer;
            }
            // With neither flag set, the rest of the source stream is returned as read.
            if (l != default) return l.ToArray();
            byte[] ae = BufferFactory.Create((int)(e.Length - e.Position));
            int ag = e.Read(ae, 0, (int)ByteArrayUtility.Length(ae));
            return ae;
        }
    }

    [AccessLevel((byte)1)]
    [Access((byte)0)]
    public sealed class TriggerRule : IRuleDescriptor
    {
        private string title;
        private string description;
        private System.Collections.Generic.IEnumerable<string> pattern;
        private Mode triggered;
        private readonly int readHash;
        private readonly string linearId;

        /// <summary>
        /// The first four arguments are passed with this to the holder calls. Arguments l and m are
        /// stored directly and default to zero and "IDENTITY".
        /// </summary>
        public TriggerRule(string a, string b, System.Collections.Generic.IEnumerable<string> e, Mode k, int l = default, string m = "IDENTITY")
        {
            TriggerRuleTitleSetter.Invoke(this, a);
            DescriptionHolder.Invoke(this, b);
            TriggerRulePatternSetter.Invoke(this, e);
            TriggerRuleTriggeredSetter.Invoke(this, k);
            readHash = l;
            linearId = m;
        }

        public string Title { get => title; set => title = value; }

        public string Description { get => description; set => description = value; }

        public System.Collections.Generic.IEnumerable<string> Pattern { get => pattern; set => pattern = value; }

        public Mode Triggered { get => triggered; set => triggered = value; }

        [System.Runtime.CompilerServices.SpecialName]
        public static int get_Kind() => EmbeddedData.ReadInt32(560);

        public int ReadHash => readHash;

        public string LinearId8 => linearId;
    }

    [AccessLevel((byte)1)]
    [Access((byte)0)]
    public sealed class TriggerReference : ITriggerRef
    {
        private string triggerId;
        private readonly int readHash;
        private readonly string linearId;

        /// <summary>
        /// The id goes through TriggerReferenceTriggerIdSetter, while b and e are stored directly and default to zero
        /// and "IDENTITY".
        /// </summary>
        public TriggerReference(string a, int b = default, string e = "IDENTITY")
        {
            TriggerReferenceTriggerIdSetter.Invoke(this, a);
            readHash = b;
            linearId = e;
        }

        public string TriggerId { get => triggerId; set => triggerId = value; }

        [System.Runtime.CompilerServices.SpecialName]
        public static int get_Kind() => EmbeddedData.ReadInt32(564);

        public int ReadHash => readHash;

        public string LinearId8 => linearId;
    }
}
