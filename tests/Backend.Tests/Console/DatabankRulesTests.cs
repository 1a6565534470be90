using System.Collections.ObjectModel;
using System.Globalization;
using App.DatabankImport;
using BelteRia.Domain;
using BelteRia.Reference;
using Newtonsoft.Json;
using Xunit;

namespace Backend.Tests.Console;

public sealed class DatabankRulesTests
{
    private const string Customer = """{ "name": "Customer", "attributes": [] }""";

    [Theory]
    [InlineData("""{ "alias": "shop", "principal": "Customer", "entities": [CUSTOMER] }""", "Model.Namespace expected.")]
    [InlineData("""{ "namespace": "Shop", "alias": "s", "principal": "Customer", "entities": [CUSTOMER] }""", "Model.Alias must be between 2 and 20")]
    [InlineData("""{ "namespace": "Shop", "alias": "shop", "entities": [CUSTOMER] }""", "Model.Principal expected.")]
    [InlineData("""{ "namespace": "Shop", "alias": "shop", "principal": "Customer", "entities": [] }""", "At least 1 Model Entity expected")]
    [InlineData("""{ "namespace": "Shop", "alias": "shop", "principal": "Customer", "entities": [CUSTOMER, CUSTOMER] }""", "Model.ClassName must be unique: Customer.")]
    [InlineData("""{ "namespace": "Shop", "alias": "shop", "principal": "customer", "entities": [CUSTOMER] }""", "Model Principal 'customer' does not match")]
    [InlineData("""{ "namespace": "Shop", "alias": "shop", "principal": "Customer", "entities": [CUSTOMER] }""", null)]
    public void Databank_valid_stops_at_the_first_failure(string json, string? expected)
    {
        var data = JsonConvert.DeserializeObject<Databank>(json.Replace("CUSTOMER", Customer))!;
        var failures = new Collection<string>();
        var canonical = new Collection<string>();

        Assert.Equal(expected == null, data.Valid(failures, canonical));
        if (expected == null)
            Assert.Equal(new[] { "Shop.Customer" }, canonical);
        else
            Assert.StartsWith(expected, Assert.Single(failures));
    }

    [Fact]
    public void Importer_links_a_reference_to_the_key_of_the_entity_it_names()
    {
        var (item, faults) = Import(TransformTests.Definition());

        Assert.Empty(faults);
        var entities = Assert.Single(item.Models).Entities.ToDictionary(e => e.EntityName);
        var customer = entities["Customer"];
        var order = entities["Order"];
        Assert.Empty(customer.Dependents);
        Assert.Equal(Affiliate.BelteRia, order.Extends);
        var associate = (AssociateDefinition)Assert.Single(order.Dependents);
        Assert.Equal((order.Fork, customer.Fork), (associate.HostFork, associate.TargetFork));
        var pair = (AssociationDefinition)Assert.Single(associate.Pairs);
        Assert.Equal(order.Features.Single(a => a.Basis is { IsBasis: true }).Fork, pair.SourceFork);
        Assert.Equal(customer.Features[0].Fork, pair.TargetFork);
        var reference = order.Features.Single(a => a.Fork == pair.SourceFork).BaseData;
        Assert.Equal((customer.Features[0].BaseData.NativeCode, customer.Features[0].BaseData.MaximumLength), (reference.NativeCode, reference.MaximumLength));
    }

    [Fact]
    public void Importer_reads_type_names_the_same_under_a_culture_with_a_dotless_i()
    {
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("tr-TR");
        try
        {
            var (item, faults) = Import(TransformTests.Definition().Replace("\"Money\"", "\"Int32\""));
            Assert.Empty(faults);
            Assert.Single(item.Models);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void Importer_refuses_a_reference_to_an_unknown_entity()
    {
        var (item, faults) = Import(TransformTests.Definition(buyerType: "Shop.Data.Client"));

        Assert.StartsWith("Attribute.DataType 'Shop.Data.Client' not a recognized", Assert.Single(faults));
        Assert.Empty(item.Models);
    }

    private static (ProjectSettings, Collection<string>) Import(string definition)
    {
        var file = Path.GetTempFileName();
        File.WriteAllText(file, definition);
        var item = new TransformJson().GetStructure();
        item.Realm = "Shop";
        item.RealmPath = file;
        var faults = new Collection<string>();
        new DatabankImporter().ImportFile(item, 0, new Chat(), faults, CancellationToken.None);
        File.Delete(file);
        return (item, faults);
    }
}
