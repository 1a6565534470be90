/*
 * Call proxy; builds the answer to a ping.
 */
using BelteRia.Reference;

namespace Ledger;

internal static partial class PongFactory
{
    internal static Pong Call(string realm, string realmId, long utcTicks, Track track, int readHash, string linearId8) => new Pong(realm, realmId, utcTicks, track, readHash, linearId8);
}
