using System;
using BelteRia.Identity;
using BelteRia.Reference;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class ApiPipelineTests
{
    static ApiPipeline Host() => new ApiPipeline(null!, null!);

    [Fact]
    public void Prime_refuses_a_ledger_without_entries_or_without_a_base_transaction()
    {
        Assert.Equal(new ShortId("TDP6VLSK"), Assert.Throws<IncidentException>(() => Host().Prime(null!)).TriggerId);
        Assert.Equal(new ShortId("C7ASNEWA"), Assert.Throws<IncidentException>(() => Host().Prime(new[] { new ArchiveFile("block.txf", Array.Empty<byte>()) })).TriggerId);
    }

    [Fact]
    public void Parity_hands_out_a_session_for_the_program()
    {
        ISyncSession session = Host().Parity(7, Track.Binary, 3, 2, 1);
        Assert.Equal((7L, Track.Binary, 3L, 2L, 1L), (session.ProgramKey, session.Track, session.SyncKey, session.Synced, session.Latency));
        Assert.Equal(7L, Host().Parity(7).ProgramKey);
    }
}
