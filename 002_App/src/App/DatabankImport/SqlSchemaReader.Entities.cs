using System.Collections.ObjectModel;
using BelteRia.Domain;
using BelteRia.Identity;
using BelteRia.Interchange.Interfaces;
using BelteRia.Reference;
using Smo = Microsoft.SqlServer.Management.Smo;

namespace App.DatabankImport;

/// <summary>
/// Reads the tables of a database into entities: one attribute per column with its data type,
/// structure and basis, the keys classified against a LinearId8 surrogate, and one association
/// per foreign key to a table of the same database.
/// </summary>
public sealed partial class SqlSchemaReader
{
    /// <summary>
    /// Longest text (nvarchar(n)) read as a phrase rather than a document.
    /// </summary>
    private const int MaxTextLength = 4000;

    private Collection<IEntity> ReadEntities(Smo.Database database, string databaseName, string modelId, string ownerId, int limit, Chat chat, CancellationToken token)
    {
        var entities = new Dictionary<string, EntityDefinition>();
        foreach (Smo.Table table in database.Tables)
        {
            token.ThrowIfCancellationRequested();
            var path = $"{databaseName}.{DataWriter.NormalizeName(table.Schema)}.{DataWriter.NormalizeName(table.Name)}";
            var columns = table.Columns.Cast<Smo.Column>().ToList();
            var keyCount = columns.Count(column => column.InPrimaryKey);
            var features = new List<IAttribute>();
            foreach (var column in columns)
            {
                features.Add(new AttributeDefinition(features.Count + 1,
                                                     column.Name,
                                                     DataWriter.NormalizeName(column.Name),
                                                     column.Name,
                                                     "",
                                                     $"{path}.{column.Name}",
                                                     column.InPrimaryKey,
                                                     Collective.Absent,
                                                     true,
                                                     new Collection<IAttributeTag>(),
                                                     new BaseDataInfo(GetDataTypeName(database, column),
                                                                      (int)ToBaseDataType(column.DataType.SqlDataType),
                                                                      column.DataType.MaximumLength,
                                                                      column.DataType.NumericPrecision,
                                                                      column.DataType.NumericScale,
                                                                      column.DataType.Name,
                                                                      0,
                                                                      Id8.GetNext().ToString()),
                                                     CreateStructure(database, column, MaxTextLength, keyCount),
                                                     new BasisInfo(column.Identity, !column.Nullable, false, column.IsForeignKey, column.Default, 0, Id8.GetNext().ToString()) { Primary = column.InPrimaryKey },
                                                     0,
                                                     Id8.GetNext().ToString()));
            }

            var entity = new EntityDefinition(databaseName, table.Schema, table.Name, DataWriter.NormalizeName(table.Name), table.Name, "", path,
                                              false, true, Affiliate.None, new Collection<IElementTag>(), features, new Collection<IAssociate>(), 0, Id8.GetNext().ToString());
            var surrogate = CreateIdAttribute(path);
            EnsurePrimaryKey(entity);
            ClassifyKeys(entity, surrogate);
            ApplySurrogateInterpret(entity, surrogate);
            entities.Add($"{table.Schema}.{table.Name}", entity);
            chat.OnEntityMapped(this, path);
        }

        foreach (Smo.Table table in database.Tables)
        {
            var host = entities[$"{table.Schema}.{table.Name}"];
            var associates = new Collection<IAssociate>();
            foreach (Smo.ForeignKey foreignKey in table.ForeignKeys)
            {
                if (!entities.TryGetValue($"{foreignKey.ReferencedTableSchema}.{foreignKey.ReferencedTable}", out var target))
                    continue;
                var pairs = foreignKey.Columns.Select(column =>
                {
                    var hostAttribute = host.Features.First(a => a.Name == column.Name);
                    var donorAttribute = target.Features.First(a => a.Name == column.ReferencedColumn);
                    return (IAssociation)new AssociationDefinition(hostAttribute.Fork, donorAttribute.Fork, 0, Id8.GetNext().ToString())
                    {
                        HostAttribute = hostAttribute,
                        DonorAttribute = donorAttribute
                    };
                }).ToList();
                associates.Add(new AssociateDefinition(Id8.GetNext().ToString(), modelId, host.Fork, target.Fork, Id8.GetNext().ToString(),
                                                       Cardinality.ZeroOrOne, AggLock.None, new Collection<IAssociateTag>(), pairs, 0, Id8.GetNext().ToString())
                {
                    HostEntity = host,
                    DonorEntity = target
                });
            }
            host.Dependents = associates;
        }

        chat.OnEndMapping(this);
        return new Collection<IEntity>(entities.Values.Cast<IEntity>().ToList());
    }
}
