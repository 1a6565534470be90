using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security;
using System.Threading;

namespace BelteRia.Domain.Interfaces;

/// <summary>
/// A schema source the WinForms screens read from: its servers, the structures (databases) of one
/// server, the model of one structure, and the compose of a mapped model.
/// </summary>
public interface ITransform
{
    IEnumerable<string> GetServers();

    bool ValidateConnection(string server, string userName, SecureString password, bool integratedSecurity, CancellationToken cancellationToken);

    IEnumerable<IMapped> GetStructures(string server, string userName, SecureString password, bool integratedSecurity, CancellationToken cancellationToken);

    bool Map(IMapped mapped, int yCode, Chat chat, Collection<string> messages, CancellationToken cancellationToken);

    bool Compose(IMapped mapped, Chat chat, Collection<string> messages, CancellationToken cancellationToken);
}
