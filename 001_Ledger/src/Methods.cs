/*
 * The request method a remote archive send uses; SyncPackage passes it as the call's code.
 */
namespace Ledger;

public enum Methods
{
    POST,
    PUT
}
