using System.Text;
using BelteRia.Domain.Interfaces;
using BelteRia.Identity;
using BelteRia.Interchange.Interfaces;
using Newtonsoft.Json;

namespace BelteRia.Domain;

/// <summary>
/// A DataWriter also holds the rows SqlSchemaReader reads for one entity: Begin names the entity,
/// Write adds a row of (attribute index, value) pairs, Commit writes them as JSON, Release drops them.
/// </summary>
public sealed partial class DataWriter : ICompose
{
    private readonly List<Row> rows = new();
    private string entityKey = "";
    private Id8 modelId;

    /// <summary>
    /// Keeps letters, digits and underscores of a name, so it can stand in a path or identifier.
    /// </summary>
    public static string NormalizeName(string name) => new(name.Where(c => char.IsLetterOrDigit(c) || c == '_').ToArray());

    public void Begin(Id8 model, Id8 id, IEntity entity, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        modelId = model;
        entityKey = entity.Fork;
        rows.Clear();
    }

    public void Write(string entity, IEnumerable<KeyValuePair<int, string>> values, object operation)
        => rows.Add(new Row(entity, values.ToDictionary(value => value.Key, value => value.Value), operation.ToString()!));

    public byte[] CommitRows(Id8 dataId, Id8 id)
        => Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { Id = id.ToString(), Data = dataId.ToString(), Model = modelId.ToString(), Entity = entityKey, Rows = rows }));

    public void Release() => rows.Clear();

    private sealed record Row(string Entity, Dictionary<int, string> Values, string Operation);
}
