/*
 * .NET Framework has no SocketsHttpHandler; this gives the net48 build the handler
 * RealmClient.CheckVersionAsync creates: the framework's HttpClientHandler, whose pooled
 * connections the framework's service points keep (PooledConnectionLifetime is held, not applied).
 */
#if NETFRAMEWORK
namespace System.Net.Http
{
    internal sealed class SocketsHttpHandler : HttpClientHandler
    {
        public TimeSpan PooledConnectionLifetime { get; set; }
    }
}
#endif
