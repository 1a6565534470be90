/*
 * Members of ShortId that the Ledger code calls and ShortId.cs does not hold.
 */
namespace BelteRia.Identity;

public partial struct ShortId
{
    /// <summary>
    /// The eight-character text of the id.
    /// </summary>
    public string Get() => ToString();

    /// <summary>
    /// The id an eight-character text names; text that is no id throws, as the string conversion
    /// does.
    /// </summary>
    public static ShortId Parse(string text) => text;
}
