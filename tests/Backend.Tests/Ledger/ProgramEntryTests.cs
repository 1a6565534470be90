using System;
using BelteRia.Identity;
using BelteRia.Reference;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class ProgramEntryTests
{
    [Fact]
    public void Apply_skips_revisions_of_another_program_and_FindProgram_throws_for_an_uncached_id()
    {
        var catalog = new ProgramEntry(new ShortId("PROGRAM1"));
        var revision = new Revision("REVISIO1", Acidity.Active, DateTime.UtcNow, 1);

        catalog.Apply(new IRevisionedProgram[] { new MetaRevision(revision, new ShortId("PROGRAM2")) });

        Assert.Empty(catalog.Bindings);
        Assert.Empty(catalog.Revisions);
        Assert.Throws<IncidentException>(() => catalog.FindProgram(new ShortId("REVISIO1")));
    }
}
