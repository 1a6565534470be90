using System.Collections.ObjectModel;
using BelteRia.Domain;
using BelteRia.Domain.Interfaces;

namespace App.DatabankImport;

/// <summary>
/// What DataBankSource asks of its mapper: the databases of the server and the model of one.
/// Only SqlSchemaReader reads a server.
/// </summary>
public abstract partial class DataBankMapper
{
    public virtual IEnumerable<IMapped> GetDatabaseNames(CancellationToken token)
        => throw new NotSupportedException($"{GetType().Name} reads no server");

    public virtual bool ImportDatabase(IMapped mapped, int limit, Chat chat, Collection<string> messages, CancellationToken token)
        => throw new NotSupportedException($"{GetType().Name} reads no server");
}
