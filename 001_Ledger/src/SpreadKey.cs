/*
 * Keeps an immutable partition description, fixed in the constructor, and makes it sortable
 * through both the non-generic and the generic comparison interfaces. The object overload converts
 * its argument to an IPartitionInfo and passes both sides to SpreadComparer. The typed overload
 * orders by the Key of a ShortId that two different helpers fetch for each side.
 */
#nullable enable
using System;

namespace Ledger
{
    public sealed class SpreadKey : IPartitionInfo,
        IComparable,
        IComparable<IPartitionInfo>
    {
        private readonly BelteRia.Identity.ShortId configurationId;
        private readonly BelteRia.Identity.ShortId elementId;
        private readonly Uri partitionPath;
        private readonly int modulus;
        /// <summary>
        /// No argument is checked, so a null path or a zero or negative modulus is stored exactly
        /// as given.
        /// </summary>
        public SpreadKey(BelteRia.Identity.ShortId configurationId, BelteRia.Identity.ShortId elementId, Uri partitionPath, int modulus)
        {
            this.elementId = elementId;
            this.partitionPath = partitionPath;
            this.modulus = modulus;
            this.configurationId = configurationId;
        }
        public BelteRia.Identity.ShortId ConfigurationId
        {
            get
            {
                return configurationId; 
            }
        }
        public BelteRia.Identity.ShortId ElementId 
        {
            get
            {
                return elementId;
            }
        }
        public Uri PartitionPath
        {
            get
            {
                return partitionPath;
            }
        }
        public int Modulus
        {
            get
            {
                return modulus;
            }
        }
        public int CompareTo(object? value)
        {
            // A null argument does not throw, and the result is read from EmbeddedData rather than
            // returned as a fixed constant.
            if (value == null)
            {
                return EmbeddedData.ReadInt32(
                    16948);
            }
            IPartitionInfo? other = SpreadCaster.Cast(
                value);
            // Any value that SpreadCaster cannot turn into an IPartitionInfo is rejected with an
            // ArgumentException.
            if (other == null)
            {
                System.ArgumentException exception = new ArgumentException(
                    "Argument must implement ISpread");
                throw exception;
            }
            return SpreadComparer.Compare(
                this, 
                other);
        }
        public int CompareTo(IPartitionInfo? other)
        {
            if (other != null)
            {
                BelteRia.Identity.ShortId ownId = PartitionInfoConfigurationId.GetId(
                    this);
                // Ordering rests only on this long Key, so two keys with equal Key values compare
                // as equal whatever their other fields hold.
                long key = ownId.Key;
                BelteRia.Identity.ShortId otherId = PartitionInfoConfigurationId.GetId(
                    other);
                return key.CompareTo(
                    otherId.Key);
            }
            return EmbeddedData.ReadInt32(
                16952);
        }
    }
}
