using System;
using System.Collections.Generic;
using BelteRia.Identity;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class BootstrapConfigTests
{
    [Fact]
    public void Load_skips_pages_of_other_apparatus_and_returns_the_matching_account()
    {
        var page = new ProgramConfiguration("TRANSACT", default, "/nowhere", "/nowhere", false, 0, "Transact",
            "Title", "Description", new List<IArchiveEntry>());
        var settings = new ConfigurationEntry(null!, default, default, false, false, "EN-gb", null!, false, new[] { page });
        var account = new ResourceBundle("REGISTRY", ExportFormat.Fo, new List<IEndpoint2>());
        var config = new BootstrapConfig("Node", "NODE0001", "Node 5000", "Node AutoBoot", "profile", null,
            new[] { settings }, new IAccountRecord[] { account });

        IProgramRef found = config.Load((Apparatus)new ShortId("REGISTRY").Key);

        Assert.Same(account, found.Account);
        Assert.Equal(new ShortId("REGISTRY").Key, found.Id.Key);
    }
}
