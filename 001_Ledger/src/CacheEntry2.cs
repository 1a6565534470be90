/*
 * Holds a primary key and a hash, and orders entries by their primary keys compared as strings.
 * The object overload converts its argument to a key holder before comparing, and throws when that
 * conversion yields null.
 */
using System;

namespace Ledger
{
    internal sealed class CacheEntry2 : IKeyHolder, IComparable, IComparable<IKeyHolder>
    {
        readonly string _primaryKey;

        readonly int _globalSortOrder;

        public CacheEntry2(string primaryKey, int hash)
        {
            _primaryKey = primaryKey;
            _globalSortOrder = hash;
        }

        public string PrimaryKey => _primaryKey;

        public int Hash => _globalSortOrder;

        public int CompareTo(object value)
        {
            if (value == null)
                return EmbeddedData.ReadInt32(4748);
            var keyHolder = EntryConverter.AsKeyHolder(value);
            // A value that can't be converted is rejected with an exception rather than given an
            // ordering.
            if (keyHolder == null)
                throw new ArgumentException("Argument must implement ICache");
            return ComparableCompareTo.Compare(this, keyHolder);
        }

        public int CompareTo(IKeyHolder other)
        {
            // The StringComparison mode is read from embedded data.
            if (other != null)
                return string.Compare(KeyHolderPrimaryKey.GetPrimaryKey(this), KeyHolderPrimaryKey.GetPrimaryKey(other), (StringComparison)EmbeddedData.ReadInt32(4752));
            return EmbeddedData.ReadInt32(4756);
        }
    }
}
