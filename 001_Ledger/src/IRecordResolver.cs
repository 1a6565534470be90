/*
 * Resolves the serial providers and listeners that a realm client and the API router use.
 */
using Microsoft.Extensions.Logging;

namespace Ledger;

public partial interface IRecordResolver
{
    ISerialProvider ResolveRecord(IBinaryCodec codec, IAccountRecord? record);

    ActiveListener LogResolution(ILogger logger, IClusterClient client, string name);
}
