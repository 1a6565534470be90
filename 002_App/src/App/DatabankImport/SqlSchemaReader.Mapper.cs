using BelteRia.Identity;
using BelteRia.Interchange.Interfaces;

namespace App.DatabankImport;

/// <summary>
/// The export reads of DataBankMapper are ExportBytes and ReadDataBytes here.
/// </summary>
public sealed partial class SqlSchemaReader
{
    public override byte[]? GetSchemaBuf(IModel model, bool quotes, CancellationToken cancellationToken)
        => ExportBytes(model, quotes, cancellationToken);

    public override IEnumerable<byte[]> Buf(Id8 modelId, Id8 dataId, string module, IEntity entity, int limit, CancellationToken cancellationToken)
        => ReadDataBytes(modelId, dataId, module, entity, limit, cancellationToken);
}
