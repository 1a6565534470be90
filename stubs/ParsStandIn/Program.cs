/*
 * Stand-in for the Primary Active Realm Service (PARS), a separate host program that is not in
 * this repository. It listens on loopback and answers the ping TransformMsSql.TryPing sends with
 * the realm it was started for and its clock.
 * Start: dotnet run --project stubs/ParsStandIn -- <RealmName> <RealmId> <port>
 */
using System.Net;
using System.Text;
using System.Text.Json;

if (args.Length != 3 || !ushort.TryParse(args[2], out var port))
{
    Console.Error.WriteLine("Usage: ParsStandIn <RealmName> <RealmId> <port>");
    return 1;
}

using var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Console.WriteLine($"PARS stand-in serving realm {args[0]} {args[1]} on http://127.0.0.1:{port}/ping");

while (true)
{
    var context = listener.GetContext();
    var found = context.Request.Url?.AbsolutePath == "/ping";
    var body = found ? JsonSerializer.Serialize(new { Realm = args[0], RealmId = args[1], DateTime.UtcNow.Ticks }) : "";
    Console.WriteLine($"{context.Request.Url?.PathAndQuery} -> {(found ? body : "404")}");
    context.Response.StatusCode = found ? 200 : 404;
    context.Response.ContentType = "application/json";
    var bytes = Encoding.UTF8.GetBytes(body);
    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
    context.Response.Close();
}
