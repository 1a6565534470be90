/*
 * An account record built from a name, a balance mode and its connection settings.
 */
using System.Collections.Generic;

namespace Ledger;

public sealed partial class ResourceBundle : IAccountRecord
{
    public ResourceBundle(string name, ExportFormat balance, IEnumerable<IEndpoint2> endpoints, int readHash = 0, string linearId8 = "IDENTITY")
    {
        Name = name;
        Balance = balance;
        Endpoints = endpoints;
        ReadHash = readHash;
        LinearId8 = linearId8;
    }

    public string Name { get; set; }

    public ExportFormat Balance { get; set; }

    public IEnumerable<IEndpoint2> Endpoints { get; set; }

    public int ReadHash { get; }

    public string LinearId8 { get; }
}
