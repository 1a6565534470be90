/*
 * Decides whether two item sequences hold equal items in the same order, and gives such sequences
 * matching hashes so they can serve as keys. Equals copies both inputs into lists and compares
 * them position by position, and GetHashCode folds each item's hash into a running value. Seeds,
 * factors, null substitutes and returned booleans are all read from embedded data by offset.
 */
namespace Ledger
{
    public sealed class SequenceEqualityComparer<T> : System.Collections.Generic.IEqualityComparer<System.Collections.Generic.IEnumerable<T>>
    {
        public SequenceEqualityComparer()
        {
        }

        /// <summary>
        /// The running value starts from an embedded seed and, for each item in order, is
        /// multiplied by an embedded factor and then has the item's hash added, or an embedded
        /// substitute when the item is null. Reordering the items therefore changes the result, and
        /// in the default unchecked context the arithmetic wraps on overflow.
        /// </summary>
        public int GetHashCode(System.Collections.Generic.IEnumerable<T> array)
        {
            int num = EmbeddedData.ReadInt32(4032);
            using (System.Collections.Generic.IEnumerator<T> enumerator = array.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    T current = enumerator.Current;
                    num *= EmbeddedData.ReadInt32(4036);
                    int num2 = num;
                    int num3;
                    if ((object)current == null)
                    {
                        num3 = EmbeddedData.ReadInt32(4040);
                    }
                    else
                    {
                        num3 = current.GetHashCode();
                    }
                    num = num2 + num3;
                }
            }
            return num;
        }

        public bool Equals(System.Collections.Generic.IEnumerable<T> firstArray, System.Collections.Generic.IEnumerable<T> secondArray)
        {
            if ((object)firstArray == (object)secondArray)
            {
                return EmbeddedData.ReadInt32(4044) != 0;
            }
            if (firstArray == null || secondArray == null)
            {
                return EmbeddedData.ReadInt32(4048) != 0;
            }
            // Copying enumerates each input exactly once and gives the count and indexed access
            // that the length check and the loop rely on.
            System.Collections.Generic.List<T> list = new System.Collections.Generic.List<T>(firstArray);
            System.Collections.Generic.List<T> list2 = new System.Collections.Generic.List<T>(secondArray);
            if (list.Count != list2.Count)
            {
                return EmbeddedData.ReadInt32(4052) != 0;
            }
            for (int i = EmbeddedData.ReadInt32(4056); i < list.Count; i += EmbeddedData.ReadInt32(4064))
            {
                if (!object.Equals(list[i], list2[i]))
                {
                    return EmbeddedData.ReadInt32(4060) != 0;
                }
            }
            return EmbeddedData.ReadInt32(4068) != 0;
        }
    }
}
