using System;
using System.Globalization;
using BelteRia.Identity;
using BelteRia.Reference;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class SearchIndexTests
{
    [Fact]
    public void Operate_numbers_each_batch_after_the_last_and_an_empty_index_has_no_revision_in_effect()
    {
        var index = new SearchIndex(new ShortId("BASE0001"), CultureInfo.InvariantCulture, false, true);
        var revision = new Revision("REVISIO1", Acidity.Active, DateTime.UtcNow, 3);

        var first = index.Operate(revision, OperationType.Insert);
        var second = index.Operate(revision, OperationType.Update);

        Assert.True(second.Sequence() > first.Sequence());
        Assert.Same(revision, second.Owner());
        Assert.Equal(OperationType.Update, second.Operation());
        Assert.Null(index.CreateRevision(DateTime.UtcNow));
    }
}
