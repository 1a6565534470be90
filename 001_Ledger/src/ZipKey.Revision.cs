/*
 * The members of a stored content key that SyncPackage and the router read and set
 * (RevisionRecord holds them): the revision and transition keys, the optional index (alias) and
 * the bytes.
 */
namespace Ledger;

public partial interface ZipKey
{
    long RevisionKey { get; set; }

    long TransitionKey { get; set; }

    string? Alias { get; set; }

    byte[] Zip { get; set; }
}
