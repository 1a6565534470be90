using System;
using BelteRia.Identity;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class ApplianceIsolatorTests
{
    [Fact]
    public void Isolate_registers_an_appliance_that_Find_returns_and_a_second_registration_replaces()
    {
        var isolator = new ApplianceIsolator();
        ShortId appliance = new ShortId("APPLIANC");
        var first = new IMountRecord[0];
        var second = new IMountRecord[0];

        isolator.Isolate(appliance, first);
        isolator.Isolate(new ShortId("OTHERONE"), first);
        isolator.Isolate(appliance, second);

        Assert.True(isolator.Find(appliance, out IApplianceAllocation? found));
        Assert.Same(second, found!.Allocations);
        Assert.False(isolator.Find(new ShortId("MISSINGX"), out IApplianceAllocation? missing));
        Assert.Null(missing);
    }

    [Fact]
    public void Find_by_program_key_throws_when_no_mount_record_matches()
    {
        Assert.Throws<IncidentException>(() => new ApplianceIsolator().Find(new ShortId("PROGRAMX").Key));
    }

    [Fact]
    public void Find_by_program_key_gives_the_appliance_its_mount_record_links_and_a_later_record_replaces()
    {
        var isolator = new ApplianceIsolator();
        ShortId program = new ShortId("PROGRAMA"), first = new ShortId("APPLIAN1"), second = new ShortId("APPLIAN2");
        isolator.Isolate(first, new IMountRecord[]
        {
            new MountRecord { ProgramId = program.ToString(), ApplianceId = first.ToString() },
            new MountRecord { ProgramId = new ShortId("PROGRAMB").ToString(), ApplianceId = first.ToString() },
        });
        Assert.Equal(first.Key, isolator.Find(program.Key));

        isolator.Isolate(second, new IMountRecord[] { new MountRecord { ProgramId = program.ToString(), ApplianceId = second.ToString() } });
        Assert.Equal(second.Key, isolator.Find(program.Key));

        isolator.Isolate(second, new IMountRecord[] { new MountRecord { ProgramId = new ShortId("PROGRAMC").ToString(), ApplianceId = second.ToString() } });
        Assert.Throws<IncidentException>(() => isolator.Find(program.Key));
    }
}
