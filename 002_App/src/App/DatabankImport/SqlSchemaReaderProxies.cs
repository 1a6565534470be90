/*
 * Call proxies of SqlSchemaReader: each does directly what its callers need.
 */
using System.Collections.ObjectModel;
using BelteRia.Domain;
using BelteRia.Domain.Interfaces;
using BelteRia.Identity;
using BelteRia.Interchange;
using BelteRia.Interchange.Interfaces;
using BelteRia.Reference;
using Microsoft.Data.SqlClient;

namespace App.DatabankImport;

/// <summary>A new id.</summary>
internal static class IdGenerator { public static Id8 Invoke() => Id8.GetNext(); }

/// <summary>A new model id.</summary>
internal static class NextId8Factory { public static Id8 Invoke() => Id8.GetNext(); }

/// <summary>An id as text.</summary>
internal static class Id8TextOf { public static string Invoke(Id8 id) => id.ToString(); }

/// <summary>The connection a handle wraps.</summary>
internal static class ConnectionAccessor { public static SqlConnection Invoke(IConnection<SqlConnection> connection) => connection.Connection; }

/// <summary>The connection string of a handle.</summary>
internal static class ConnectionStringOf { public static string Invoke(IConnection<SqlConnection> connection) => connection.ConnectionString; }

/// <summary>The database a mapped item stands for.</summary>
internal static class MappedDatabaseOf { public static string Invoke(IMapped mapped) => ((ProjectSettings)mapped).Database; }

/// <summary>Announces the number of mapping steps.</summary>
internal static class ProgressNotifier { public static void Invoke(Chat chat, object? sender, int count) => chat.OnBeginMapping(sender, count); }

/// <summary>The step count as announced.</summary>
internal static class CountAdjuster { public static int Invoke(int count) => count; }

/// <summary>Numbers a model's entities.</summary>
internal static class ModelAssigner { public static void Invoke(IModel model) => model.Assign(); }

/// <summary>Takes a model into a writer.</summary>
internal static class ModelWriter { public static void Invoke(DataWriter writer, IModel model, bool complete, CancellationToken token) => writer.Map(model, complete, token); }

/// <summary>The model a writer holds, committed under the model's id.</summary>
internal static class DataBuilder { public static IData Invoke(DataWriter writer, Id8 modelId, Id8 id) => writer.Commit(writer.Models[writer.Models.Count - 1], modelId); }

/// <summary>The model a writer holds as bytes.</summary>
internal static class ModelJsonCommitter { public static byte[] Invoke(DataWriter writer, ExportFormat format, Id8 modelId, Id8 id) => writer.Commit(Mime.Json, writer.Models[writer.Models.Count - 1], modelId); }

/// <summary>No compose yet.</summary>
internal static class ComposeDefault { public static readonly ICompose Value = null!; }

/// <summary>No attribute yet.</summary>
internal static class AttributeDefault { public static readonly IAttribute Value = null!; }

/// <summary>Starts the rows of one entity.</summary>
internal static class ComposeInitializer { public static void Invoke(ICompose compose, Id8 modelId, Id8 id, IEntity entity, CancellationToken token) => ((DataWriter)compose).Begin(modelId, id, entity, token); }

/// <summary>Adds one row.</summary>
internal static class ComposeWriter { public static void Invoke(ICompose compose, string entity, List<KeyValuePair<int, string>> values, OperationType operation) => ((DataWriter)compose).Write(entity, values, operation); }

/// <summary>The rows as data.</summary>
internal static class ComposeDataBuilder
{
    public static IData Invoke(ICompose compose, Id8 dataId, Id8 id) => new ComposeData(id, Mime.Json, ((DataWriter)compose).CommitRows(dataId, id));

    private sealed record ComposeData(Id8 Id, Mime Mime, byte[] Content) : IData;
}

/// <summary>The rows as bytes.</summary>
internal static class ComposeBytesBuilder { public static byte[] Invoke(ICompose compose, ExportFormat format, Id8 dataId, Id8 id) => ((DataWriter)compose).CommitRows(dataId, id); }

/// <summary>Drops the rows.</summary>
internal static class ComposeReleaser { public static void Invoke(ICompose compose) => ((DataWriter)compose).Release(); }

/// <summary>The key rows of an entity are written under.</summary>
internal static class EntityKeyReader { public static string Invoke(IEntity entity) => entity.Fork; }

/// <summary>The attributes of an entity.</summary>
internal static class EntityFeaturesOf { public static IList<IAttribute> Invoke(IEntity entity) => entity.Features; }

/// <summary>The statement reading every row of an entity's table.</summary>
internal static class SelectQueryBuilder { public static string Invoke(IEntity entity) => $"SELECT * FROM \"{entity.Schema.Replace("\"", "\"\"")}\".\"{entity.Name.Replace("\"", "\"\"")}\""; }

/// <summary>The result column of an attribute: columns come in their table order.</summary>
internal static class ColumnOrdinalReader { public static int Invoke(IAttribute attribute) => attribute.Ordinal - 1; }

/// <summary>The index a value is written under.</summary>
internal static class AttributeIndexReader { public static int Invoke(IAttribute attribute) => attribute.Ordinal; }

/// <summary>The formal name of an attribute.</summary>
internal static class AttributeNameReader { public static string Invoke(IAttribute attribute) => attribute.Formal; }

/// <summary>The qualified name of an attribute, for messages.</summary>
internal static class AttributeLabelReader { public static string Invoke(IAttribute attribute) => attribute.Path; }

/// <summary>True when an attribute is exported.</summary>
internal static class AttributeActiveCheck { public static bool Invoke(IAttribute attribute) => !attribute.Skip; }

internal static class PrimaryKeyCheck { public static bool Invoke(IAttribute attribute) => attribute.IsKey; }

internal static class RequiredCheck { public static bool Invoke(IAttribute attribute) => attribute.Basis?.IsRequired ?? false; }

/// <summary>True when an attribute refers to another entity.</summary>
internal static class ForeignKeyCheck { public static bool Invoke(IAttribute attribute) => attribute.Basis?.IsBasis ?? false; }

internal static class ForeignKeyMemberCheck { public static bool Invoke(IAttribute attribute) => attribute.Basis?.IsBasis ?? false; }

internal static class AlternateKeyCheck { public static bool Invoke(IAttribute attribute) => attribute.Basis?.IsAlternate ?? false; }

/// <summary>True for a key whose values the server makes (an identity).</summary>
internal static class VolatileKeyCheck { public static bool Invoke(IAttribute attribute) => attribute.Basis?.IsIdentity ?? false; }

/// <summary>True for a key of a type no category fits.</summary>
internal static class UnsuitableKeyCheck { public static bool Invoke(IAttribute attribute) => attribute.Structure.Fusion == Fusion.Other; }

/// <summary>True for the surrogate LinearId8 attribute.</summary>
internal static class SurrogateCheck { public static bool Invoke(IAttribute attribute) => attribute.Formal == "LinearId8"; }

/// <summary>The category of an attribute's values.</summary>
internal static class AttributeKindReader { public static Fusion Invoke(IAttribute attribute) => attribute.Structure.Fusion; }

/// <summary>True for categories a key can be made of: whole numbers and identifiers.</summary>
internal static class KeyCandidateCheck { public static bool Invoke(Fusion fusion) => fusion is Fusion.Whole or Fusion.Pervasive; }

internal static class PrimaryKeysReader { public static Collection<IAttribute> Invoke(IEntity entity) => entity.PrimaryKeys; }

internal static class AlternateKeysReader { public static Collection<IAttribute> Invoke(IEntity entity) => entity.AlternateKeys; }

internal static class ForeignKeysReader { public static Collection<IAttribute> Invoke(IEntity entity) => entity.ForeignKeys; }

internal static class StructureReader { public static IStructure Invoke(IAttribute attribute) => attribute.Structure; }

internal static class BaseDataReader { public static IBaseData Invoke(IAttribute attribute) => attribute.BaseData; }

internal static class DataTypeCodeReader { public static int Invoke(IBaseData baseData) => baseData.NativeCode; }

internal static class FusionReader { public static Fusion Invoke(IStructure structure) => structure.Fusion; }

internal static class InterpretReader { public static Interpret Invoke(IStructure structure) => structure.Interpret; }

/// <summary>Sets the interpret of a structure.</summary>
internal static class StructureInterpretSetter { public static void Invoke(IStructure structure, Interpret interpret) => structure.Interpret = interpret; }

/// <summary>Sets the restriction of a structure.</summary>
internal static class StructureRestrictionSetter { public static void Invoke(IStructure structure, Restriction restriction) => structure.Restriction = restriction; }

/// <summary>True when two names differ.</summary>
internal static class NameComparison { public static bool Invoke(string a, string b) => string.CompareOrdinal(a, b) != 0; }
