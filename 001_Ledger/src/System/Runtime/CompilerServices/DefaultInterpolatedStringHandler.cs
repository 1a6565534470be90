/*
 * .NET Framework has no public DefaultInterpolatedStringHandler, which BootstrapConfig.Load
 * builds by hand; this gives the net48 build the same calls, over a StringBuilder.
 */
#if NETFRAMEWORK
using System.Globalization;
using System.Text;

namespace System.Runtime.CompilerServices;

internal ref struct DefaultInterpolatedStringHandler
{
    private StringBuilder builder;

    public DefaultInterpolatedStringHandler(int literalLength, int formattedCount)
        => builder = new StringBuilder(literalLength + formattedCount * 11);

    public void AppendLiteral(string value) => builder.Append(value);

    public void AppendFormatted<T>(T value) => AppendFormatted(value, 0, null);

    public void AppendFormatted<T>(T value, string? format) => AppendFormatted(value, 0, format);

    public void AppendFormatted<T>(T value, int alignment) => AppendFormatted(value, alignment, null);

    public void AppendFormatted<T>(T value, int alignment, string? format)
    {
        string text = value is IFormattable formattable
            ? formattable.ToString(format, CultureInfo.CurrentCulture)
            : value?.ToString() ?? string.Empty;
        if (alignment > 0)
            text = text.PadLeft(alignment);
        else if (alignment < 0)
            text = text.PadRight(-alignment);
        builder.Append(text);
    }

    public void AppendFormatted(string? value) => builder.Append(value);

    public void AppendFormatted(object? value, int alignment = 0, string? format = null)
        => AppendFormatted<object?>(value, alignment, format);

    public override string ToString() => builder.ToString();

    public string ToStringAndClear()
    {
        string text = builder.ToString();
        builder.Clear();
        return text;
    }
}
#endif
