/*
 * Base of the databank importers (a JSON definition file, a SQL Server schema). ModelExporter reads
 * a mapped model through it: the model's schema as one buffer, and one entity's content as
 * buffers.
 */
using BelteRia.Identity;
using BelteRia.Interchange.Interfaces;

namespace App.DatabankImport;

public abstract partial class DataBankMapper
{
    public abstract byte[]? GetSchemaBuf(IModel model, bool quotes, CancellationToken cancellationToken);

    public abstract IEnumerable<byte[]> Buf(Id8 modelId, Id8 dataId, string module, IEntity entity, int limit, CancellationToken cancellationToken);
}
