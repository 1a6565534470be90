/*
 * An archive entry holding one exported buffer.
 */
namespace BelteRia.Interchange.Classes;

public sealed partial class ContentFile : ArchiveEntry
{
    public ContentFile(string name, byte[] content) : base(name, content) { }
}
