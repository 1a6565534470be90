/*
 * Gap: call proxy; builds the probe entry of a raw key for a typed field, converting the key to
 * the field's key type (AddOrdered passes a label as text).
 */
using System;
using System.Globalization;

namespace Ledger;

internal static partial class PrimitiveFactory<T>
{
    internal static RecordIndex2<T> Create(IContractNode field, object key) =>
        new(key is T value ? value : (T)Convert.ChangeType(key, typeof(T), CultureInfo.InvariantCulture));
}
