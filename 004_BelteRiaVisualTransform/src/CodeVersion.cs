/*
 * Pairs a code string with a version string, both fixed once constructed.
 */
namespace BelteRia.Visual.Transform;
internal class CodeVersion
{
    public string Code { get; }
    public string Version { get; }
    public CodeVersion(string code, string version)
    {
        Code = code;
        Version = version;
    }
}
