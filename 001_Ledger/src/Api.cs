/*
 * The method codes an invoke request names in Pmr; RealmClient answers Ping itself.
 */
namespace Ledger;

public enum Api
{
    Ping
}
