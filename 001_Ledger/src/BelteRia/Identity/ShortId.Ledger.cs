/*
 * Gap: members of ShortId that the Ledger code calls and ShortId.cs does not hold.
 */
namespace BelteRia.Identity;

public partial struct ShortId
{
    /// <summary>
    /// The eight-character text of the id.
    /// </summary>
    public string Get() => ToString();
}
