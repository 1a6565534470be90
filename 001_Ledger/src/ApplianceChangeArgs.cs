/*
 * Carries one appliance change as a read-only event payload: the appliance, its programs, when the
 * change takes effect and its priority, all fixed at construction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BelteRia.Identity;

namespace Ledger;

public sealed class ApplianceChangeArgs : EventArgs
{
    private readonly ShortId _applianceId;
    private readonly IEnumerable<ShortId> _programs;
    private readonly DateTime _effective;
    private readonly Priority _change;

    public ApplianceChangeArgs(ShortId applianceId, IEnumerable<ShortId>? programs, DateTime effective, Priority change)
    {
        _applianceId = applianceId;
        // A null program list becomes an empty collection, so Programs can always be enumerated
        // without a null check.
        _programs = programs ?? new Collection<ShortId>();
        _effective = effective;
        _change = change;
    }

    public ShortId ApplianceId => _applianceId;
    public IEnumerable<ShortId> Programs => _programs;
    public DateTime Effective => _effective;
    public Priority Change => _change;
}
