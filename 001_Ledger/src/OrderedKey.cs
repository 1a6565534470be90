/*
 * Wraps an ordinal entry so that field providers can be sorted by the value KeyOf.Invoke derives
 * from each entry. The Field node can be set freely and plays no part in ordering.
 */
using System;

namespace Ledger
{
    internal sealed class OrderedKey : IFieldProvider, IComparable, IComparable<IFieldProvider>
    {
        private readonly IOrdinalEntry nextKeyId;
        private IContractNode field;
        public OrderedKey(IOrdinalEntry entry)
        {
            this.nextKeyId = entry;
        }
        
        public IOrdinalEntry CreateField()
        {
            return nextKeyId;
        }

        public IContractNode Field
        {
            get
            {
                return field;
            }
            set
            {
                field = value;
            }
        }

        /// <summary>
        /// A non-null value is first converted to an IFieldProvider and then passed to
        /// OrderedKeyCompareTo.Run. If the converter returns null, an ArgumentException is thrown
        /// instead.
        /// </summary>
        public int CompareTo(object value)
        {
            if (value == null) return EmbeddedData.ReadInt32(39176);
            IFieldProvider that = StructuredConverter.Convert(value);
            if (that == null) throw new ArgumentException("Argument must be an IStructured");
            return OrderedKeyCompareTo.Run(this, that);
        }

        /// <summary>
        /// Only the keys derived from the two entries are compared, so two providers with different
        /// Field nodes but equal keys sort as equal.
        /// </summary>
        public int CompareTo(IFieldProvider other)
        {
            if (other != null)
            {
                var val = KeyOf.Invoke(this.nextKeyId);
                return val.CompareTo(KeyOf.Invoke(other.CreateField()));
            }
            return EmbeddedData.ReadInt32(39180);
        }
    }

}
