/*
 * Serializes mapped models. Map takes a model in; Commit writes one model, under the given id, as
 * JSON text in the writer's culture, with property names quoted or not as the writer was made.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using BelteRia.Identity;
using BelteRia.Interchange;
using BelteRia.Interchange.Interfaces;
using Newtonsoft.Json;

namespace BelteRia.Domain;

public sealed partial class DataWriter
{
    private readonly CultureInfo culture;
    private readonly bool quotes;

    public DataWriter(CultureInfo culture, bool quotes)
    {
        this.culture = culture;
        this.quotes = quotes;
    }

    public Collection<IModel> Models { get; } = new();

    public void Map(IModel model, bool quotes, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        Models.Add(model);
    }

    public IData Commit(IModel model, Id8 id) => new Data(id, Mime.Json, Commit(Mime.Json, model, id));

    public byte[] Commit(Mime mime, IModel model, Id8 id)
    {
        using var text = new StringWriter(culture);
        using (var writer = new JsonTextWriter(text) { QuoteName = quotes })
        {
            JsonSerializer.Create(new JsonSerializerSettings { Culture = culture }).Serialize(writer, new { Id = id.ToString(), Model = model });
        }

        return Encoding.UTF8.GetBytes(text.ToString());
    }

    private sealed record Data(Id8 Id, Mime Mime, byte[] Content) : IData;
}
