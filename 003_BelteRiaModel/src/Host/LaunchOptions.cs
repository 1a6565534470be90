/*
 * Holds the seven launch settings as nullable strings. Transform.Configure fills a
 * default-constructed instance by configuration binding, which matches keys to these property
 * names, and Transform.Compose then validates them.
 */
namespace BelteRia.Model.Host
{
    public class LaunchOptions
    {
        public string? Script_FilePath { get; set; }
        public string? Script_RealmName { get; set; }
        public string? Script_Culture { get; set; }
        public string? Script_RealmId { get; set; }
        public string? Script_ParsHost { get; set; }
        public string? Script_HostExePath { get; set; }
        /// <summary>
        /// Kept as text. Compose parses it into a ushort only when Script_HostExePath is given and
        /// no PARS port was accepted.
        /// </summary>
        public string? Script_HostPort { get; set; }

        public LaunchOptions() { }

        public LaunchOptions(string? filePath, string? realmName, string? culture, string? realmId, string? parsHost, string? hostExePath, string? hostPort)
        {
            Script_FilePath = filePath;
            Script_RealmName = realmName;
            Script_Culture = culture;
            Script_RealmId = realmId;
            Script_ParsHost = parsHost;
            Script_HostExePath = hostExePath;
            Script_HostPort = hostPort;
        }
    }
}
