using System.Net;
using System.Net.Sockets;
using BelteRia.Model.Host;
using Microsoft.Extensions.Logging;
using Xunit;

namespace Backend.Tests.Console;

/// <summary>
/// Runs Transform.Compose as Program.Main does, on a definition file in a fresh folder.
/// </summary>
public sealed class TransformTests : IDisposable
{
    private readonly string dir = Directory.CreateTempSubdirectory("transform").FullName;
    private readonly List<string> log = new();

    public TransformTests() => Environment.SetEnvironmentVariable("SCRIPT_FILEPATH", null);

    public void Dispose() => Directory.Delete(dir, true);

    internal static string Definition(string ns = "Shop.Data", string buyerType = "Shop.Data.Customer") => $$"""
        { "namespace": "{{ns}}", "alias": "shop", "principal": "Order", "entities": [
          { "name": "Customer", "attributes": [ { "name": "FullName", "type": "String", "nullable": false, "cardinality": "none" } ] },
          { "name": "Order", "attributes": [ { "name": "Total", "type": "Money", "nullable": false, "cardinality": "none" },
                                             { "name": "Buyer", "type": "{{buyerType}}", "nullable": true, "cardinality": "none" } ] } ] }
        """;

    private bool Compose(string definition, params string[] args)
    {
        var file = Path.Combine(dir, "shop.json");
        File.WriteAllText(file, definition);
        var factory = LoggerFactory.Create(b => b.AddProvider(new ListProvider(log)));
        return Transform.Compose(factory, args.Select(a => a.Replace("FILE", file)).ToArray());
    }

    [Theory]
    [InlineData("Launch aborted, Script_FilePath option not provided", "-n", "Shop")]
    [InlineData("Launch aborted, The file does not exist", "-f", "FILE.missing", "-n", "Shop")]
    [InlineData("Script_RealmName must be between 2 and 20", "-f", "FILE", "-n", "S")]
    [InlineData("Script_Culture 'fr-FR' not supported", "-f", "FILE", "-n", "Shop", "-c", "fr-FR")]
    [InlineData("Script_RealmId must 8 alpha numeric upper-case characters: abc", "-f", "FILE", "-n", "Shop", "-i", "abc")]
    [InlineData("Script_FilePath is not a PARS path", "-f", "FILE", "-n", "Shop", "-i", "AB12CD34", "-p", "http://127.0.0.1:2001")]
    public void Launch_options_are_refused(string expected, params string[] args)
    {
        Assert.False(Compose(Definition(), args));
        Assert.Contains(log, l => l.Contains(expected));
    }

    [Fact]
    public void Pars_must_serve_the_realm_of_an_existing_realm_id()
    {
        Directory.CreateDirectory(Path.Combine(dir, "Shop", "AB12CD34", "TRANSACT"));
        Directory.CreateDirectory(Path.Combine(dir, "Shop", "ZZ12CD34", "TRANSACT"));
        Assert.False(Compose(Definition(), "-f", "FILE", "-n", "Shop", "-i", "AB12CD34", "-p", "http://127.0.0.1:80"));
        Assert.Contains(log, l => l.Contains("Pars Host Url Port number is invalid: 80"));

        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        var pars = $"http://127.0.0.1:{((IPEndPoint)free.LocalEndpoint).Port}";
        free.Stop();
        Assert.False(Compose(Definition(), "-f", "FILE", "-n", "Shop", "-i", "AB12CD34", "-p", pars));
        Assert.Contains(log, l => l.Contains("(PARS) not available"));

        using var listener = new HttpListener();
        listener.Prefixes.Add(pars + "/");
        listener.Start();
        _ = Task.Run(() =>
        {
            while (listener.IsListening)
            {
                var context = listener.GetContext();
                context.Response.OutputStream.Write("""{ "Realm": "Shop", "RealmId": "AB12CD34" }"""u8);
                context.Response.Close();
            }
        });
        Assert.False(Compose(Definition(), "-f", "FILE", "-n", "Shop", "-i", "ZZ12CD34", "-p", pars));
        Assert.Contains(log, l => l.Contains("does not match supplied Realm: ZZ12CD34"));
        Assert.True(Compose(Definition(), "-f", "FILE", "-n", "Shop", "-i", "AB12CD34", "-p", pars));
        Assert.True(File.Exists(Path.Combine(dir, "Shop", "AB12CD34", "Shop.realm.json")));
    }

    [Fact]
    public void Blank_host_path_is_treated_as_absent()
    {
        Assert.True(Compose(Definition(), "-f", "FILE", "-n", "Shop", "-e", " "));
        Assert.Contains(log, l => l.Contains("Transform complete."));
    }

    [Fact]
    public void Invalid_namespace_fails_the_map()
    {
        Assert.False(Compose(Definition(ns: "9Shop"), "-f", "FILE", "-n", "Shop"));
        Assert.Contains(log, l => l.Contains("The following issues arose") && l.Contains("Model.Namespace must be between"));
        Assert.False(Directory.Exists(Path.Combine(dir, "Shop")));
    }

    [Fact]
    public void Valid_definition_is_imported_and_composed_into_a_realm_once()
    {
        Assert.True(Compose(Definition(), "-f", "FILE", "-n", "Shop"));
        Assert.Contains(log, l => l.Contains("Transform complete."));
        var realm = Path.Combine(dir, "Shop");
        Assert.Single(Directory.GetDirectories(realm, "TRANSACT", SearchOption.AllDirectories));
        var archive = Assert.Single(Directory.GetFiles(realm, "*-Shop.Data.data", SearchOption.AllDirectories));
        using (var zip = System.IO.Compression.ZipFile.OpenRead(archive))
        {
            var meta = Assert.Single(zip.Entries);
            Assert.EndsWith(".meta", meta.Name);
        }

        Assert.False(Compose(Definition(), "-f", "FILE", "-n", "Shop"));
        Assert.Contains(log, l => l.Contains("already contains a RealmId"));
    }

    private sealed class ListProvider(List<string> log) : ILoggerProvider, ILogger
    {
        public ILogger CreateLogger(string categoryName) => this;
        public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;
        public bool IsEnabled(LogLevel logLevel) => true;
        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter) => log.Add(formatter(state, exception));
        public void Dispose() { }
    }
}
