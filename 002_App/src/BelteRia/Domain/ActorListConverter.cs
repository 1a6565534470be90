/*
 * Reads and writes a definition's entity list as the concrete collection T.
 */
using Newtonsoft.Json;

namespace BelteRia.Domain;

public sealed partial class ActorListConverter<T> : JsonConverter where T : ICollection<Actor>
{
    public override bool CanConvert(Type objectType) => typeof(ICollection<Actor>).IsAssignableFrom(objectType);

    public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer) =>
        serializer.Deserialize<T>(reader);

    public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer) =>
        serializer.Serialize(writer, value);
}
