/*
 * Declares what a realm controller must provide. It boots a realm either from a boot sector file
 * and realm id or from a realm path with network settings, and it publishes a profile. It turns
 * invoke, read and write handles into bytes, a graph or statistics, and it exposes its codec and
 * identifier.
 */
using System;
using System.Threading;

using BelteRia.Bind.Interfaces;

namespace Ledger
{
    public interface IRealmController
    {
        byte[] InvokeToBytes(IInvokeApi invoke, CancellationToken cancellationToken);

        IGraph ReadGraph(IReadApi indicator, CancellationToken cancellationToken);

        IStatistics CollectStatistics(IWriteApi crud, CancellationToken cancellationToken);

        void Boot(Uri bootSectorFilePath, string realmId, CancellationToken cancellationToken);

        /// <summary>
        /// In this overload the container address and certificate may be null, while the port is
        /// always required as a ushort.
        /// </summary>
        void Boot(Uri realmPath, ushort port, String? containerIp, Uri? certificate, CancellationToken cancellationToken);

        void Publish(Uri profilePath, ushort port, string? containerIp, Uri? certificate, CancellationToken cancellationToken);

        IBinaryCodec Serial { get; }

        string Identifier { get; }
    }
}
