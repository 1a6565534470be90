/*
 * The JSON counterpart of TransformMsSql: maps one databank definition file through
 * DatabankImporter, then composes the realm from its single model, as DataBankSource does for a
 * database.
 */
using System.Collections.ObjectModel;
using App.DatabankImport;
using BelteRia.Domain.Interfaces;
using BelteRia.Interchange.Interfaces;

namespace BelteRia.Domain;

public sealed partial class TransformJson
{
    private readonly DatabankImporter mapper = new();

    /// <summary>
    /// The settings a definition file is mapped into; there is no database, so its name is empty.
    /// </summary>
    public ProjectSettings GetStructure() => new(string.Empty);

    public bool Map(IMapped mapped, int yCode, Chat chat, Collection<string> messages, CancellationToken cancellationToken) =>
        mapper.ImportFile(mapped, yCode, chat, messages, cancellationToken);

    /// <summary>
    /// A definition file holds no rows and no encryption setting, so the export asks no row limit
    /// and writes the archive unencrypted.
    /// </summary>
    public bool Compose(IMapped mapped, Chat chat, Collection<string> messages, CancellationToken cancellationToken)
    {
        if (MappedModelsOf.Invoke(mapped).Count != 0x01)
        {
            throw new Exception("Single Model expected");
        }

        IModel model = MappedModelsOf.Invoke(mapped)[0x00];
        IEnumerable<IEntityRecord> records = ModelExporter.ExportModel(mapper, model, 0, false, chat, cancellationToken);

        ProgressLogger.Invoke(chat, null, MessageWrapper.Invoke(String.Concat("Create ", ModelNameResolver.Invoke(model), " DataBank file...")));
        ModelArchiveSetter.Invoke(model, ModelExporter.WriteModelArchive(ModelKeyResolver.Invoke(mapped), ValueBoxer.Invoke(NameTransformer.Invoke(model)), ModelNameResolver.Invoke(model), ValueBoxer.Invoke(ModelIdOf.Invoke(model)), records));

        return DataBankComposer.Compose(mapped, chat, messages, cancellationToken);
    }
}
