/*
 * Id8 is the name 002_App gives to ShortId: the same eight upper-case-or-digit key, held in a
 * ShortId and converted to and from it freely. From turns any text into an Id8: text that already
 * is one is parsed, any other text is hashed into eight characters, so the same text always gives
 * the same Id8.
 */
using System;
using System.Text;

namespace BelteRia.Identity {
    [Serializable]
    public readonly partial struct Id8 : IEquatable<Id8>, IComparable<Id8> {
        private const string Characters = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        private readonly ShortId value;

        public Id8(ShortId value) {
            this.value = value;
        }

        public static implicit operator ShortId(Id8 a) => a.value;

        public static implicit operator Id8(ShortId a) => new Id8(a);

        public static Id8 New() => ShortId.CreateRandom();

        public static Id8 GetNext() => ShortId.CreateRandom();

        public static bool TryParse(string a, out Id8 b) {
            var parsed = ShortId.TryParse(a, out var c);
            b = c;
            return parsed;
        }

        public static Id8 From(string text) {
            if (TryParse(text, out var id)) return id;

            // FNV-1a over the UTF-8 bytes, then eight base-36 digits of the hash.
            var hash = 14695981039346656037UL;
            foreach (var b in Encoding.UTF8.GetBytes(text ?? string.Empty)) {
                hash = (hash ^ b) * 1099511628211UL;
            }

            var chars = new char[8];
            for (var i = 0; i < 8; i++) {
                chars[i] = Characters[(int)(hash % 36)];
                hash /= 36;
            }

            return new ShortId(new string(chars));
        }

        public bool Equals(Id8 other) => value == other.value;

        public override bool Equals(object obj) => obj is Id8 other && Equals(other);

        public override int GetHashCode() => value.GetHashCode();

        public int CompareTo(Id8 other) => value.CompareTo(other.value);

        public static bool operator ==(Id8 a, Id8 b) => a.Equals(b);

        public static bool operator !=(Id8 a, Id8 b) => !a.Equals(b);

        public override string ToString() => value.ToString();
    }
}
