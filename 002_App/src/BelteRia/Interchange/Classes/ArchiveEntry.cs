/*
 * One named entry of an archive and its bytes.
 */
namespace BelteRia.Interchange.Classes;

public abstract partial class ArchiveEntry
{
    protected ArchiveEntry(string name, byte[] content)
    {
        Name = name;
        Content = content;
    }

    public string Name { get; }

    public byte[] Content { get; }
}
