/*
 * The SQL Server transform. TryPing asks the Primary Active Realm Service (PARS) at host:port
 * whether it runs and which realm it serves: it sends the realm name and id, and the service
 * answers with the realm it serves and its clock.
 */
using System.Net.Http;
using Newtonsoft.Json;

namespace BelteRia.Domain;

/// <summary>
/// The answer to a ping; the WinForms screen reads it as 0, 1 or other.
/// </summary>
public enum PingResult
{
    Available = 0,
    Unavailable = 1,
    OtherRealm = 2
}

public sealed partial class TransformMsSql
{
    public static int TryPing(string host, ushort port, bool secure, string realmName, string realmId) =>
        (int)TryPing(host, port, secure, realmName, realmId, CancellationToken.None);

    public static PingResult TryPing(string host, ushort port, bool secure, string realmName, string realmId, CancellationToken cancellationToken)
    {
        var uri = $"{(secure ? "https" : "http")}://{host}:{port}/ping?realm={Uri.EscapeDataString(realmName)}&id={Uri.EscapeDataString(realmId)}";
        Pong? pong;
        try
        {
            using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
            using var response = client.GetAsync(uri, cancellationToken).Result;
            if (!response.IsSuccessStatusCode)
            {
                return PingResult.Unavailable;
            }

            pong = JsonConvert.DeserializeObject<Pong>(response.Content.ReadAsStringAsync().Result);
        }
        catch (Exception)
        {
            return PingResult.Unavailable;
        }

        return pong != null && string.Equals(pong.Realm, realmName, StringComparison.Ordinal) && string.Equals(pong.RealmId, realmId, StringComparison.Ordinal)
            ? PingResult.Available
            : PingResult.OtherRealm;
    }

    private sealed class Pong
    {
        public string? Realm { get; set; }
        public string? RealmId { get; set; }
        public long Ticks { get; set; }
    }
}
