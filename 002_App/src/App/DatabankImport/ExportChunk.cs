/*
 * The buffers one export task made, of one archive entry kind, and the entity they belong to.
 */
using BelteRia.Identity;
using BelteRia.Reference;

namespace App.DatabankImport;

internal sealed class ExportChunk : IEntityRecord
{
    public ExportChunk(IEnumerable<byte[]> data, Extension extension) : this(default, data, extension) { }

    public ExportChunk(Id8 entityId, IEnumerable<byte[]> data, Extension extension)
    {
        EntityId = entityId;
        Data = data;
        Extension = extension;
    }

    public Id8 EntityId { get; }
    public IEnumerable<byte[]> Data { get; }
    public Extension Extension { get; }
}
