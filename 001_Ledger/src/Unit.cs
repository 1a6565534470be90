/*
 * Ledger's unit value: a struct without fields whose equality and hash code come from stored
 * values rather than instance state, printed as "()".
 */
#nullable disable

using System;

namespace Ledger
{
    public struct Unit : IEquatable<Unit>
    {
        public static readonly Unit Instance;

        public bool Equals(Unit other)
        {
            return EmbeddedData.ReadInt32(33472) != 0;
        }

        public override int GetHashCode()
        {
            return EmbeddedData.ReadInt32(33476);
        }

        public override string ToString()
        {
            return "()";
        }
    }
}
