/*
 * Call proxy; a value as text.
 */
namespace Ledger;

internal static partial class ObjectToStringConverter
{
    internal static string Convert(object? value) => System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)!;
}
