using System.Collections.ObjectModel;
using System.Resources;
using System.Security;
using App.DatabankImport;
using BelteRia.Domain;
using Xunit;

namespace Backend.Tests;

/// <summary>
/// TransformMsSql through SqlSchemaReader on the SQL Server stand-in, against the PostgreSQL
/// server and sample schema that stubs/SqlServer/start-postgres.sh starts.
/// </summary>
public class TransformMsSqlTests
{
    private static readonly string Port = Environment.GetEnvironmentVariable("BELTERIA_PG_PORT") ?? "55432";

    private static string Server(string port) => $"Data Source=127.0.0.1,{port};User ID=belteria;Password=belteria";

    [Fact]
    public void GetServers_FindsNoInstalledServerOffWindows()
    {
        Assert.Empty(new TransformMsSql().GetServers());
    }

    [Fact]
    public void GetStructures_ListsUserDatabasesOnly()
    {
        var names = new TransformMsSql().GetStructures(Server(Port), "", new SecureString(), false, CancellationToken.None)
                                        .Cast<ProjectSettings>().Select(p => p.Database).ToList();

        Assert.Contains("shop", names);
        Assert.Contains("staff", names);
        Assert.DoesNotContain("postgres", names);
    }

    [Fact]
    public void RefusedConnection_FailsValidationAndListing()
    {
        var transform = new TransformMsSql();

        Assert.False(transform.ValidateConnection(Server("1"), "", new SecureString(), false, CancellationToken.None));
        Assert.ThrowsAny<Exception>(() => transform.GetStructures(Server("1"), "", new SecureString(), false, CancellationToken.None).ToList());
    }

    [Fact]
    public void Map_NeedsStructuresFirst_ThenStopsAtHiddenConstant()
    {
        var transform = new TransformMsSql();
        var chat = new Chat();

        Assert.Throws<Exception>(() => transform.Map(new ProjectSettings("shop"), 0, chat, new Collection<string>(), CancellationToken.None));

        var shop = transform.GetStructures(Server(Port), "", new SecureString(), false, CancellationToken.None)
                            .Cast<ProjectSettings>().Single(p => p.Database == "shop");
        Assert.Throws<MissingManifestResourceException>(() => transform.Map(shop, 0, chat, new Collection<string>(), CancellationToken.None));
    }
}
