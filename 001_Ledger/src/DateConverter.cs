/*
 * Call proxy; a value as a DateTime, text read in the invariant culture.
 */
using System;
using System.Globalization;

namespace Ledger;

internal static partial class DateConverter
{
    internal static DateTime ToDateTime(object value) => Convert.ToDateTime(value, CultureInfo.InvariantCulture);
}
