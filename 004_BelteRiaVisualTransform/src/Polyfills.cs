/*
 * Members the forms call that .NET Framework 4.8 lacks.
 */
namespace BelteRia.Visual.Transform;

internal static class Polyfills
{
    public static bool EndsWith(this string text, char value) => text.Length > 0 && text[text.Length - 1] == value;

    public static void Deconstruct<TKey, TValue>(this KeyValuePair<TKey, TValue> pair, out TKey key, out TValue value)
    {
        key = pair.Key;
        value = pair.Value;
    }
}
