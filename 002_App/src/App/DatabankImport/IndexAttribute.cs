namespace App.DatabankImport;

/// <summary>
/// Position mark carried by DataBankSource and its members; read by nothing.
/// </summary>
[AttributeUsage(AttributeTargets.All)]
public sealed class IndexAttribute : Attribute
{
    public IndexAttribute(byte index) => Index = index;

    public byte Index { get; }
}
