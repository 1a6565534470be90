/*
 * One attribute of a JSON databank entity. DataType names a primitive or the fully qualified name
 * of another entity; TypeResolved is set by the importer when it names an entity.
 */
using Newtonsoft.Json;

namespace BelteRia.Domain;

[JsonObject(Title = "attribute")]
public sealed partial class Characteristic
{
    [JsonProperty(PropertyName = "name")]
    public string? AttributeName { get; set; }

    [JsonProperty(PropertyName = "type")]
    public string? DataType { get; set; }

    [JsonProperty(PropertyName = "nullable")]
    public bool? AllowNull { get; set; }

    [JsonProperty(PropertyName = "cardinality")]
    public string? Cardinality { get; set; }

    [JsonIgnore]
    public bool TypeResolved { get; set; }
}
