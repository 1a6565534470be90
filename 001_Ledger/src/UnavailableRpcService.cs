/*
 * Stands in as a listener when remote calls cannot be served: it keeps the cluster client for
 * Realm, does nothing on Die, and only logs when resumed.
 */
using Microsoft.Extensions.Logging;

namespace Ledger
{
    public sealed class UnavailableRpcService : ActiveListener
    {
        private readonly ILogger logger;

        private readonly IClusterClient realm;

        public UnavailableRpcService(ILogger logger, IClusterClient realm, string path)
        {
            this.logger = logger;
            this.realm = realm;
        }

        public IClusterClient Realm => realm;

        public void Die() {  }

        public void Resume(ICertificateSettings? caller, ushort stateId)
        {
            logger.LogInformation("Rpc service not available for Client version");
        }
    }
}
