using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security;
using System.Threading;
using App.DatabankImport;
using BelteRia.Domain.Interfaces;

namespace BelteRia.Domain;

/// <summary>
/// The SQL Server transform of the WinForms screens: DataBankSource with its SqlSchemaReader does
/// the work.
/// </summary>
public sealed partial class TransformMsSql : ITransform
{
    private readonly DataBankSource _source = new();

    public IEnumerable<string> GetServers() => _source.GetInstalledSqlServers();

    public bool ValidateConnection(string server, string userName, SecureString password, bool integratedSecurity, CancellationToken cancellationToken)
        => _source.ValidateConnection(server, userName, password, integratedSecurity, cancellationToken);

    public IEnumerable<IMapped> GetStructures(string server, string userName, SecureString password, bool integratedSecurity, CancellationToken cancellationToken)
        => _source.GetStructures(server, userName, password, integratedSecurity, cancellationToken);

    public bool Map(IMapped mapped, int yCode, Chat chat, Collection<string> messages, CancellationToken cancellationToken)
        => _source.Map(mapped, yCode, chat, messages, cancellationToken);

    public bool Compose(IMapped mapped, Chat chat, Collection<string> messages, CancellationToken cancellationToken)
        => _source.Compose(mapped, chat, messages, cancellationToken);
}
