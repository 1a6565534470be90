using System.Collections.ObjectModel;
using BelteRia.Reference;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class SqlColumnDescriptorTests
{
    private static SqlColumnDescriptor Table(string schema, bool include) =>
        new(schema, "Orders", "orders", "OrderTable", "Orders", null, "Sales", include, false, default(Affiliate),
            new ITagPair[0], new Collection<IColumnDefinition>(), new IAssociationRecord[0]);

    [Fact]
    public void GetFormalKey_drops_only_the_exact_dbo_schema()
    {
        Assert.Equal("Orders", Table("dbo", true).GetFormalKey());
        Assert.Equal("DBO.Orders", Table("DBO", true).GetFormalKey());
        Assert.Equal("sales.OrderTable", Table("sales", true).GetKey());
    }

    [Fact]
    public void Sql_builders_give_empty_text_for_an_excluded_table()
    {
        var table = Table("sales", false);
        Assert.Equal(string.Empty, table.GetDisplayName());
        Assert.Equal(string.Empty, table.GetPath());
        Assert.Equal(string.Empty, table.GetSignature());
    }
}
