namespace BelteRia.Visual.Transform;

/// <summary>
/// The designers set PlaceholderText, which the .NET Framework TextBox lacks; this TextBox keeps
/// the value (it is not drawn).
/// </summary>
public class TextBox : System.Windows.Forms.TextBox
{
    public string PlaceholderText { get; set; } = string.Empty;
}
