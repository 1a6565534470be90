/*
 * Writes archive entries into the zip archive at a path: the archive is made when missing, and an
 * entry already in it under the same name is replaced.
 */
using System.IO.Compression;

namespace BelteRia.Interchange.Classes;

public static partial class Sink
{
    public static void Sync(string path, IEnumerable<ArchiveEntry> entries)
    {
        using var file = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite);
        using var archive = new ZipArchive(file, ZipArchiveMode.Update);
        foreach (var entry in entries)
        {
            archive.GetEntry(entry.Name)?.Delete();
            using var target = archive.CreateEntry(entry.Name).Open();
            target.Write(entry.Content, 0, entry.Content.Length);
        }
    }
}
