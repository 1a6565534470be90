/*
 * Exposes an attribute key's symbol, masked text and attribute flag as read-only values. It
 * reports whether the key is the program id by comparing a fixed name with an identity looked up
 * from this instance.
 */
using System;

namespace Ledger
{
    public sealed class AttributeKey : IKeyDescriptor
    {
        private static string ProgramMask;
        private readonly IOrdinalEntry symbol;
        private readonly string masked;
        private readonly bool isAttributeKey;

        public AttributeKey(IOrdinalEntry symbol, string masked)
        {
            this.symbol = symbol;
            this.masked = masked;
        }

        public IOrdinalEntry Symbol
        {
            get
            {
                return symbol;
            }
        }

        public string Masked
        {
            get
            {
                return masked;
            }
        }

        public bool IsAttributeKey
        {
            get
            {
                return isAttributeKey;
            }
        }

        public bool IsProgramId
        {
            get
            {
                // Both the comparison mode and the result that counts as a match are read from
                // embedded data, so changing those values changes which keys report true.
                return String.Compare("SyleBex.MetaBase.Attribute.ProgramId", OrdinalEntrySubject.Invoke(KeyDescriptorSymbol.Run(this)), (StringComparison)EmbeddedData.ReadInt32(39184)) == EmbeddedData.ReadInt32(39188);
            }
        }
    }
}
