/*
 * One entity of a JSON databank definition: its class name and its attributes. Valid checks the
 * class name and each attribute name and type before the importer derives the entity.
 */
using Newtonsoft.Json;

namespace BelteRia.Domain;

[JsonObject(Title = "entity")]
public sealed partial class Actor
{
    [JsonProperty(PropertyName = "name")]
    public string? ClassName { get; set; }

    [JsonIgnore]
    public string? EntityName => ClassName;

    [JsonProperty(PropertyName = "attributes")]
    public ICollection<Characteristic>? Characteristics { get; set; }

    /// <summary>
    /// Adds one failure and returns false at the first fault found.
    /// </summary>
    public bool Valid(ICollection<string> failures)
    {
        if (string.IsNullOrEmpty(ClassName) || ClassName.Length > 20 || !Databank.AlphaAlphaNumericRegex.Match(ClassName).Success)
        {
            failures.Add($"Entity.ClassName must be between 2 and 20 alpha numeric characters. Use correct C# naming convention: {ClassName}.");
            return false;
        }

        if (Characteristics is null)
        {
            failures.Add($"Entity.Attributes expected: {ClassName}.");
            return false;
        }

        foreach (var attribute in Characteristics)
        {
            if (string.IsNullOrEmpty(attribute.AttributeName) || attribute.AttributeName.Length > 20 || !Databank.AlphaAlphaNumericRegex.Match(attribute.AttributeName).Success)
            {
                failures.Add($"Attribute.Name must be between 2 and 20 alpha numeric characters starting with an Alpha: {ClassName}.{attribute.AttributeName}.");
                return false;
            }

            if (string.IsNullOrEmpty(attribute.DataType))
            {
                failures.Add($"Attribute.DataType expected: {ClassName}.{attribute.AttributeName}.");
                return false;
            }
        }

        return true;
    }
}
