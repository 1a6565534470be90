/*
 * Packs eight uppercase-or-digit characters into one 64-bit key, one character per byte, and
 * unpacks them again through shift-based accessors. The constructors check each character with
 * char.IsUpper or char.IsNumber, refuse any char above U+00FF, copy each char's low byte into an
 * eight-byte buffer and turn that buffer into Key with BitConverter. The random generators pick bytes under a shared lock and hand
 * them to the internal byte-array constructor, which does no checks. Equality, hashing and
 * ordering all work on Key alone, and every text, character-array and IConvertible conversion is
 * rebuilt from the eight character accessors.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace BelteRia.Identity {
    /// <summary>
    /// Key is the struct's only instance field, so default(ShortId) has Key 0 and its eight
    /// characters are all '\0'.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public partial struct ShortId : IComparable, IComparable<ShortId>, IEquatable<ShortId>, IConvertible, IFormattable {
        public static readonly bool ValidateOnLoad;

        /// <summary>
        /// This is per thread, starts at 0 on each thread and holds the raw index last drawn (0–9
        /// for digits, 0–25 for letters), so a digit index and a letter index with the same number
        /// count as a repeat of each other.
        /// </summary>
        [ThreadStatic] private static int LastRnd8;
        /// <summary>
        /// One Random is shared by all threads, and every call to Next is made while holding Lock8
        /// because Random is not safe for concurrent use.
        /// </summary>
        private static readonly Random Rnd8 = new Random();
        private static object Lock8 = new object();
        public static readonly ShortId Empty = new ShortId("00000000");
        public static readonly ShortId Max = new ShortId("ZZZZZZZZ");
        /// <summary>
        /// Byte i of Key, counting from the least significant, holds character i. For example,
        /// "A0000000" gives 0x3030303030303041, with 'A' = 0x41 in the lowest byte and '0' = 0x30
        /// in the other seven.
        /// </summary>
        public readonly long Key;


        /// <summary>
        /// Any char that fails the check throws before Key is set, and each position has its own
        /// message code. A char above U+00FF fails too, since only the low byte of each char is kept.
        /// </summary>
        public ShortId(char a, char b, char e, char k, char l, char m, char n, char o) {
            if (a > '\u00FF' || !(char.IsUpper(a) || char.IsNumber(a))) throw new Exception("RESC1MSX");
            if (b > '\u00FF' || !(char.IsUpper(b) || char.IsNumber(b))) throw new Exception("RESCI0UM");
            if (e > '\u00FF' || !(char.IsUpper(e) || char.IsNumber(e))) throw new Exception("RESC01WB");
            if (k > '\u00FF' || !(char.IsUpper(k) || char.IsNumber(k))) throw new Exception("RESC1TYP");
            if (l > '\u00FF' || !(char.IsUpper(l) || char.IsNumber(l))) throw new Exception("RESCZU0E");
            if (m > '\u00FF' || !(char.IsUpper(m) || char.IsNumber(m))) throw new Exception("RESC031T");
            if (n > '\u00FF' || !(char.IsUpper(n) || char.IsNumber(n))) throw new Exception("RESCW31I");
            if (o > '\u00FF' || !(char.IsUpper(o) || char.IsNumber(o))) throw new Exception("RESC5MHX");

            // The buffer order must match the accessors: a goes to byte 0, which FirstCharacter
            // reads with no shift, and o goes to byte 7, which EighthCharacter reads after a
            // 56-bit shift.
            var i0 = new byte[sizeof(long)];
            i0[0] = (byte)a; 
            i0[1] = (byte)b; 
            i0[2] = (byte)e;
            i0[3] = (byte)k; 
            i0[4] = (byte)l; 
            i0[5] = (byte)m;
            i0[6] = (byte)n;
            i0[7] = (byte)o;
            Key = BitConverter.ToInt64(i0, 0);
        }

        /// <summary>
        /// Null, empty or whitespace-only text throws before the length check, and text of any
        /// length other than exactly eight throws next. Only then is each position checked, as in
        /// the char constructor.
        /// </summary>
        public ShortId(string a) {
            if (string.IsNullOrWhiteSpace(a)) throw new ApplicationException("RESC6CJL");
            if (a.Length != 8) throw new ApplicationException("RESC41LA");
            if (a[0] > '\u00FF' || !(char.IsUpper(a[0]) || char.IsNumber(a[0]))) throw new Exception("RESC56NO");
            if (a[1] > '\u00FF' || !(char.IsUpper(a[1]) || char.IsNumber(a[1]))) throw new Exception("RESCL6PD");
            if (a[2] > '\u00FF' || !(char.IsUpper(a[2]) || char.IsNumber(a[2]))) throw new Exception("RESCNJRS");
            if (a[3] > '\u00FF' || !(char.IsUpper(a[3]) || char.IsNumber(a[3]))) throw new Exception("RESCIK6H");
            if (a[4] > '\u00FF' || !(char.IsUpper(a[4]) || char.IsNumber(a[4]))) throw new Exception("RESC137W");
            if (a[5] > '\u00FF' || !(char.IsUpper(a[5]) || char.IsNumber(a[5]))) throw new Exception("RESC108K");
            if (a[6] > '\u00FF' || !(char.IsUpper(a[6]) || char.IsNumber(a[6]))) throw new Exception("RESCACZZ");
            if (a[7] > '\u00FF' || !(char.IsUpper(a[7]) || char.IsNumber(a[7]))) throw new Exception("RESC7DBO");

            var i0 = new byte[sizeof(long)];
            i0[0] = (byte)a[0];
            i0[1] = (byte)a[1];
            i0[2] = (byte)a[2];
            i0[3] = (byte)a[3];
            i0[4] = (byte)a[4];
            i0[5] = (byte)a[5];
            i0[6] = (byte)a[6];
            i0[7] = (byte)a[7];
            Key = BitConverter.ToInt64(i0, 0);
        }

        /// <summary>
        /// This works the opposite way from the other constructors: it splits the number into its
        /// eight bytes, treats each byte as a char and checks each one. For example,
        /// 0x3030303030303041 passes as "A0000000", but 0 fails because '\0' is neither upper case
        /// nor a number.
        /// </summary>
        public ShortId(long a) {
            var i0 = BitConverter.GetBytes(a);
            var i1 = new char[8];
            i1[0] = (char)i0[0]; 
            i1[1] = (char)i0[1]; 
            i1[2] = (char)i0[2];
            i1[3] = (char)i0[3]; 
            i1[4] = (char)i0[4]; 
            i1[5] = (char)i0[5];
            i1[6] = (char)i0[6];
            i1[7] = (char)i0[7];
            if (!(char.IsUpper(i1[0]) || char.IsNumber(i1[0]))) throw new Exception("RESCTEMP");
            if (!(char.IsUpper(i1[1]) || char.IsNumber(i1[1]))) throw new Exception("RESCTEMP");
            if (!(char.IsUpper(i1[2]) || char.IsNumber(i1[2]))) throw new Exception("RESCTEMP");
            if (!(char.IsUpper(i1[3]) || char.IsNumber(i1[3]))) throw new Exception("RESCTEMP");
            if (!(char.IsUpper(i1[4]) || char.IsNumber(i1[4]))) throw new Exception("RESCTEMP");
            if (!(char.IsUpper(i1[5]) || char.IsNumber(i1[5]))) throw new Exception("RESCTEMP");
            if (!(char.IsUpper(i1[6]) || char.IsNumber(i1[6]))) throw new Exception("RESCTEMP");
            if (!(char.IsUpper(i1[7]) || char.IsNumber(i1[7]))) throw new Exception("RESCTEMP");

            // The caller's number is stored as given only after all eight checks pass.
            Key = a;
        }

        /// <summary>
        /// The first eight bytes from index 0 become the key with no character checks. The random
        /// generators rely on this because they choose only digit and letter bytes themselves.
        /// </summary>
        internal ShortId(byte[] a) {
            Key = BitConverter.ToInt64(a, 0);
        }

        /// <summary>
        /// Each accessor shifts Key right by eight bits per position and keeps the low byte.
        /// Casting to byte drops the sign bits that an arithmetic shift of a negative key would
        /// bring in.
        /// </summary>
        public char FirstCharacter {
            get { return (char)(byte)Key; }
        }

        public char SecondCharacter {
            get { return (char)(byte)(Key >> 8); }
        }

        public char ThirdCharacter {
            get { return (char)(byte)(Key >> 16); }
        }

        public char FourthCharacter {
            get { return (char)(byte)(Key >> 24); }
        }

        public char FifthCharacter {
            get { return (char)(byte)(Key >> 32); }
        }

        public char SixthCharacter {
            get { return (char)(byte)(Key >> 40); }
        }

        public char SeventhCharacter {
            get { return (char)(byte)(Key >> 48); }
        }

        public char EighthCharacter {
            get { return (char)(byte)(Key >> 56); }
        }

        /// <summary>
        /// Only a zero key is reported as uninitialized, which is the default(ShortId) value. Any
        /// nonzero key, including every validated one, counts as initialized.
        /// </summary>
        public bool Initialized {
            get { return (ulong)Key > 0UL; }
        }

        /// <summary>
        /// Each of the eight positions first draws a kind from 0 to 8. Kind 0 gives a digit, and
        /// kinds 1, 2 and 3–8 all give a letter, so each position is a digit with probability 1/9
        /// and a letter with probability 8/9.
        /// </summary>
        public static ShortId CreateRandom() {
            var i0 = new byte[8];
            for (var i1 = 0; i1 < 8; ++i1) {
                char i2;
                // The retry budget resets for every position here.
                var retries = 0;
                int kind;
                lock (Lock8) {
                    kind = Rnd8.Next(0, 9);
                }

                switch (kind) {
                    case 0:
                        int i3;
                        lock (Lock8) {
                            i3 = Rnd8.Next(0, 10);
                        }

                        // The draw is repeated up to eight more times while it matches this
                        // thread's previous index. After that the repeat is accepted, unless it is
                        // index 0, which throws instead.
                        while (i3 == LastRnd8 && retries < 8) {
                            lock (Lock8) {
                                i3 = Rnd8.Next(0, 10);
                            }
                            ++retries;
                        }

                        if (i3 == LastRnd8 && 0 == i3) throw new Exception("N940LVJ1");
                        i2 = (char)('0' + i3);
                        LastRnd8 = i3;

                        break;
                    case 1:
                        int i4;
                        lock (Lock8) {
                            i4 = Rnd8.Next(0, 26);
                        }

                        while (i4 == LastRnd8 && retries < 8) {
                            lock (Lock8) {
                                i4 = Rnd8.Next(0, 26);
                            }
                            ++retries;
                        }

                        if (i4 == LastRnd8 && 0 == i4) throw new Exception("N940LEB2");
                        i2 = (char)('A' + i4);
                        LastRnd8 = i4;
                        break;
                    case 2:
                        int i6;
                        lock (Lock8) {
                            i6 = Rnd8.Next(0, 26);
                        }

                        while (i6 == LastRnd8 && retries < 8) {
                            lock (Lock8) {
                                i6 = Rnd8.Next(0, 26);
                            }
                            ++retries;
                        }

                        if (i6 == LastRnd8 && 0 == i6) throw new Exception("DOG0LEB2");
                        i2 = (char)('A' + i6);
                        LastRnd8 = i6;
                        break;
                    default:
                        int i5;
                        lock (Lock8) {
                            i5 = Rnd8.Next(0, 26);
                        }

                        while (i5 == LastRnd8 && retries < 8) {
                            lock (Lock8) {
                                i5 = Rnd8.Next(0, 26);
                            }
                            ++retries;
                        }

                        if (i5 == LastRnd8 && 0 == i5) throw new Exception("NIGR68M4");
                        i2 = (char)('A' + i5);
                        LastRnd8 = i5;
                        break;
                }

                // The char is narrowed to a byte, which is lossless because it is always in
                // '0'–'9' or 'A'–'Z'.
                i0[i1] = (byte)i2;
            }

            return new ShortId(i0);
        }


        /// <summary>
        /// The first character is 'A' plus a draw from 0 to 8, so it is always a letter from 'A' to
        /// 'I'. The other seven positions use the same digit-or-letter choice as CreateRandom.
        /// </summary>
        public static ShortId CreateRandomStartingWithLetter() {
            var i1 = new byte[8];
            int i4;
            // Unlike CreateRandom, this counter is declared outside the position loop, so at most
            // eight re-draws are shared by all seven positions of one id.
            var retries = 0;
            lock (Lock8) {
                i4 = Rnd8.Next(0, 9);
            }

            // The first draw skips the repeat check and does not update LastRnd8.
            i1[0] = (byte)((char)'A' + i4);

            for (var i2 = 1; i2 < 8; ++i2) {
                char i3;
                int kind;
                lock (Lock8) {
                    kind = Rnd8.Next(0, 9);
                }

                switch (kind) {
                    case 0:
                        int i5;
                        lock (Lock8) {
                            i5 = Rnd8.Next(0, 10);
                        }

                        while (i5 == LastRnd8 && retries < 8) {
                            lock (Lock8) {
                                i5 = Rnd8.Next(0, 10);
                            }
                            ++retries;
                        }

                        if (i5 == LastRnd8 && 0 == i5) throw new Exception("I952B9NZ");
                        i3 = (char)('0' + i5);
                        LastRnd8 = i5;

                        break;
                    case 1:
                        int i6;
                        lock (Lock8) {
                            i6 = Rnd8.Next(0, 26);
                        }

                        while (i6 == LastRnd8 && retries < 8) {
                            lock (Lock8) {
                                i6 = Rnd8.Next(0, 26);
                            }
                            ++retries;
                        }

                        if (i6 == LastRnd8 && 0 == i6) throw new Exception("ED9687QX");
                        i3 = (char)('A' + i6);
                        LastRnd8 = i6;
                        break;
                    case 2:
                        int i7;
                        lock (Lock8) {
                            i7 = Rnd8.Next(0, 26);
                        }

                        while (i7 == LastRnd8 && retries < 8) {
                            lock (Lock8) {
                                i7 = Rnd8.Next(0, 26);
                            }
                            ++retries;
                        }

                        if (i7 == LastRnd8 && 0 == i7) throw new Exception("OJ845ZSK");
                        i3 = (char)('A' + i7);
                        LastRnd8 = i7;
                        break;
                    default:
                        int i8;
                        lock (Lock8) {
                            i8 = Rnd8.Next(0, 26);
                        }

                        while (i8 == LastRnd8 && retries < 8) {
                            lock (Lock8) {
                                i8 = Rnd8.Next(0, 26);
                            }
                            ++retries;
                        }

                        if (i8 == LastRnd8 && 0 == i8) throw new Exception("UPM72D1L");
                        i3 = (char)('A' + i8);
                        LastRnd8 = i8;
                        break;
                }

                i1[i2] = (byte)i3;
            }

            return new ShortId(i1);
        }

        /// <summary>
        /// A boxed ShortId compares by key through ==. Null and any other type give false instead
        /// of throwing.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj == null) return false;
            if (obj as ShortId? != null) {
                var i0 = (ShortId)obj;
                return this == i0;
            }

            return false;
        }

        /// <summary>
        /// Indexes run from 0 to 7, matching First to Eighth. Anything outside that range throws
        /// the RESCX6ED exception.
        /// </summary>
        public char GetCharAt(int a) {
            if (a < 0 || a > 7) throw new Exception("RESCX6ED");
            switch (a) {
                case 0: return FirstCharacter;
                case 1: return SecondCharacter;
                case 2: return ThirdCharacter;
                case 3: return FourthCharacter;
                case 4: return FifthCharacter;
                case 5: return SixthCharacter;
                case 6: return SeventhCharacter;
                case 7: return EighthCharacter;
            }

            throw new Exception("RESC662S");
        } 
       

        static int Compare(char a, char b) {
            return a >= b ? 0 : -1;
        }


        /// <summary>
        /// Null sorts before every ShortId, so this returns 1, while any non-ShortId object throws
        /// instead of returning a value.
        /// </summary>
        public int CompareTo(object obj) {
            if (obj == null) return 1;
            if (obj as ShortId? == null) throw new Exception("RESC6K22");
            var i0 = (ShortId)obj;
            return this.CompareTo(i0);
        }

        /// <summary>
        /// Order is by the signed key, so the eighth character is the most significant. For
        /// example, "A0000001" is 0x3130303030303041 and "B0000000" is 0x3030303030303042, so
        /// "A0000001" sorts after "B0000000".
        /// </summary>
        public int CompareTo(ShortId other) {
            return Key.CompareTo(other.Key);
        }

        /// <summary>
        /// Two values are equal exactly when their keys are equal, which keeps equality consistent
        /// with GetHashCode and with CompareTo.
        /// </summary>
        public bool Equals(ShortId other) {
            return this.CompareTo(other) == 0;
        }


        public override int GetHashCode() {
            return Key.GetHashCode();
        }

        public static bool operator ==(ShortId a, ShortId b) {
            return a.Equals(b);
        }

        /// <summary>
        /// Because this conversion is implicit, assigning a string can throw any of the string
        /// constructor's exceptions.
        /// </summary>
        public static implicit operator ShortId(string a) {
            return new ShortId(a);
        }

        public static explicit operator string(ShortId a) {
            return a.ToString(CultureInfo.InvariantCulture);
        }

        public static explicit operator long(ShortId a) {
            return a.Key;
        }

        /// <summary>
        /// Only the first eight elements are used and any extra ones are ignored. Fewer than eight
        /// throws RESC183P, and each char is then checked by the char constructor.
        /// </summary>
        public static implicit operator ShortId(char[] a) {
            if (a.Length < 8) throw new Exception("RESC183P");
            return new ShortId(a[0], a[1], a[2], a[3], a[4], a[5], a[6], a[7]);
        }

        public static explicit operator char[](ShortId a) {
            var i0 = new char[8];
            i0[0] = (char)a.FirstCharacter;
            i0[1] = (char)a.SecondCharacter;
            i0[2] = (char)a.ThirdCharacter;
            i0[3] = (char)a.FourthCharacter;
            i0[4] = (char)a.FifthCharacter;
            i0[5] = (char)a.SixthCharacter; 
            i0[6] = (char)a.SeventhCharacter;
            i0[7] = (char)a.EighthCharacter;
            return i0;
        }

        public static bool operator !=(ShortId a, ShortId b) {
            return !(a == b);
        }


        

        /// <summary>
        /// The format and provider are not used, so this returns the same eight characters as
        /// ToString().
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider) {
            var st1 = new string[] { 
                                        FirstCharacter.ToString(),
                                        SecondCharacter.ToString(),
                                        ThirdCharacter.ToString(),
                                        FourthCharacter.ToString(),    
                                        FifthCharacter.ToString(),  
                                        SixthCharacter.ToString(),
                                        SeventhCharacter.ToString(),
                                        EighthCharacter.ToString(),  };
            return string.Concat(st1);
        }

        public char[] ToCharArray() {
            var i7 = new char[8];
            i7[0] = this.FirstCharacter;
            i7[1] = this.SecondCharacter;
            i7[2] = this.ThirdCharacter;
            i7[3] = this.FourthCharacter;
            i7[4] = this.FifthCharacter;
            i7[5] = this.SixthCharacter;
            i7[6] = this.SeventhCharacter;
            i7[7] = this.EighthCharacter;
            return i7;
        }

        public override string ToString() {
            var i7 = new string[] {
                                        FirstCharacter.ToString(),
                                        SecondCharacter.ToString(),
                                        ThirdCharacter.ToString(),
                                        FourthCharacter.ToString(),
                                        FifthCharacter.ToString(),
                                        SixthCharacter.ToString(),
                                        SeventhCharacter.ToString(),
                                        EighthCharacter.ToString(), };
            return string.Concat(i7);
        }

        /// <summary>
        /// b is set to Empty on every failure path, so callers always get a defined value.
        /// </summary>
        public static bool TryParse(string a, out ShortId b) {
            b = Empty;
            if (string.IsNullOrWhiteSpace(a)) return false;
            // The length is checked after trimming, but the regex below runs on the untrimmed
            // text. Any leading or trailing space therefore matches [^A-Z0-9], so only exactly
            // eight ASCII capitals or digits succeed.
            if (a.Trim().Length != 8) return false;
            var i1 = new Regex(@"[^A-Z0-9]");
            if (i1.IsMatch(a)) return false;
            // This goes through the implicit string conversion, which repeats the checks. Because
            // the regex allows only ASCII A–Z and 0–9, that call cannot throw here.
            b = a;
            return true;
        }

        /// <summary>
        /// Any exception from the long constructor is turned into a false result, with b left as
        /// Empty.
        /// </summary>
        public static bool TryParse(long a, out ShortId b) {
            b = Empty;
            try {
                b = new ShortId(a);
                return true;
            } catch {
                return false;
            }
        }

        /// <summary>
        /// TypeCode.Object tells Convert that there is no built-in type code, so conversions go
        /// through the members below.
        /// </summary>
        public TypeCode GetTypeCode() {
            return TypeCode.Object;
        }

        /// <summary>
        /// Returns the raw packed key, the same value as the explicit long conversion, rather than
        /// a value read from the text.
        /// </summary>
        public long ToInt64(IFormatProvider provider) {
            return Key;
        }

        public string ToString(IFormatProvider provider) {
            var i7 = new string[] {
                                        FirstCharacter.ToString(),
                                        SecondCharacter.ToString(),
                                        ThirdCharacter.ToString(),
                                        FourthCharacter.ToString(),
                                        FifthCharacter.ToString(),
                                        SixthCharacter.ToString(),
                                        SeventhCharacter.ToString(),
                                        EighthCharacter.ToString(),  };
            var st2 = string.Concat(i7);
            // For a string, ToString(provider) returns the same text, so the provider has no
            // effect on the result.
            return provider != null ? st2.ToString(provider) : st2;
        }

        /// <summary>
        /// The text form is converted with Convert.ChangeType, so typeof(string) gives the
        /// eight-character text. A target type that cannot be built from a string makes ChangeType
        /// throw.
        /// </summary>
        public object ToType(Type conversionType, IFormatProvider provider) {
            var i0 = Convert.ChangeType(this.ToString(provider), conversionType, provider);

            if (i0 == null) {
                throw new InvalidOperationException($"Cannot convert {conversionType} to Type ShortId");
            }

            return i0;
        }

        /// <summary>
        /// The only conversions this type supports are Int64 (the key), String and ToType. Every
        /// other IConvertible target throws InvalidCastException.
        /// </summary>
        public bool ToBoolean(IFormatProvider provider) {
            throw new InvalidCastException();
        }

        public char ToChar(IFormatProvider provider) {
            throw new InvalidCastException();
        }

        public sbyte ToSByte(IFormatProvider provider) {
            throw new InvalidCastException();
        }

        public byte ToByte(IFormatProvider provider) {
            throw new InvalidCastException();
        }

        public short ToInt16(IFormatProvider provider) {
            throw new InvalidCastException();
        }

        public ushort ToUInt16(IFormatProvider provider) {
            throw new InvalidCastException();
        }

        public int ToInt32(IFormatProvider provider) {
            throw new InvalidCastException();
        }

        public uint ToUInt32(IFormatProvider provider) {
            throw new InvalidCastException();
        }

        public ulong ToUInt64(IFormatProvider provider) {
            throw new InvalidCastException();
        }

        public float ToSingle(IFormatProvider provider) {
            throw new InvalidCastException();
        }

        public double ToDouble(IFormatProvider provider) {
            throw new InvalidCastException();
        }

        public decimal ToDecimal(IFormatProvider provider) {
            throw new InvalidCastException();
        }

        public DateTime ToDateTime(IFormatProvider provider) {
            throw new InvalidCastException();
        }
    }
}
