/*
 * An account record: its name (a ShortId as text, matched with an Apparatus value), how
 * calls are balanced over its endpoints, and the endpoints.
 */
using System.Collections.Generic;

namespace Ledger;

public partial interface IAccountRecord
{
    string Name { get; }

    ExportFormat Balance { get; }

    IEnumerable<IEndpoint2> Endpoints { get; }
}
