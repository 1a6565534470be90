namespace BelteRia.Visual.Transform;

/// <summary>
/// A program culture offered by the Compose dialog.
/// </summary>
public sealed class Culture
{
    public Culture(string name, string display, string lcid, string code)
    {
        Name = name;
        Display = display;
        Lcid = lcid;
        Code = code;
    }

    public string Name { get; }

    public string Display { get; }

    public string Lcid { get; }

    public string Code { get; }

    public override string ToString() => Display;
}
