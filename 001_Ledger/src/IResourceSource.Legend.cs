/*
 * The members of a resource source that RevisionWriter reads (Transaction2 holds them): the
 * legend symbols, the transfer id, the per-kind counts, and the copies of a symbol or a cell under
 * another subject or value.
 */
namespace Ledger;

public partial interface IResourceSource
{
    System.Collections.Generic.IEnumerable<IOrdinalEntry> Legend { get; }

    string TransferId { get; }

    int[] Stats { get; }

    IOrdinalEntry Transform(IOrdinalEntry donor, string subject);

    IKeyValueEntry Transform(IKeyValueEntry donor, string value);
}
