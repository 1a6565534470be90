/*
 * Makes the index entry of one key for a typed field: a key already of the field's type is
 * used as it is, text is read as the type (a Guid, a base64 blob, or invariant-culture text), and
 * any other value is converted.
 */
using System;
using System.Globalization;

namespace Ledger;

internal static partial class PrimitiveFactory<T>
    where T : IComparable, IComparable<T>
{
    internal static IRecordSource Create(IContractNode field, object key) => new RecordIndex2<T>(Convert(key));

    private static T Convert(object key)
    {
        switch (key)
        {
            case T value:
                return value;
            case string text when typeof(T) == typeof(Guid):
                return (T)(object)Guid.Parse(text);
            case string text when typeof(T) == typeof(BinaryBlob):
                return (T)(object)new BinaryBlob(text);
            case byte[] bytes when typeof(T) == typeof(BinaryBlob):
                return (T)(object)new BinaryBlob(bytes);
            default:
                return (T)System.Convert.ChangeType(key, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
