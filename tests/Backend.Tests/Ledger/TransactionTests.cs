using System;
using BelteRia.Reference;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class TransactionTests
{
    [Fact]
    public void Frag_gives_an_empty_map_for_transitions_without_fragments()
    {
        var transition = new Block(new ContinuumRevision("REVISIO1", Acidity.Active), Array.Empty<IProgramElement>(), Array.Empty<Deposit>(), Array.Empty<byte>());

        Assert.Empty(Transaction.Frag(new ITransitionState[] { transition, transition }, 4));
    }
}
