/*
 * Resolves the program behind each read request, checks that its archive track may read, charges
 * usage and binds the query into a graph. The IReadApi overload of GetGraph is the hub: it checks
 * the program is registered, asks GetBin for the archive service that supplies the track, and
 * calls GetSchema, which charges before returning the binding. The other GetGraph overloads build
 * or decode a ReadQuery and pass it through that same path. Lookups in assetEntries, bundleEntries
 * and dependencyEntries use BinarySearch, so each list must stay sorted by the comparison its
 * probe uses.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using BelteRia.Bind.Interfaces;
using BelteRia.Identity;
using BelteRia.Reference;


namespace Ledger
{
    public sealed partial class ApiRouter : IClusterClient
    {
        /// <summary>
        /// The descriptor comes from the context resolved from this router, keyed by the request; a
        /// missing descriptor or an unparsable id raises an incident with its own code.
        /// </summary>
        private IProgramBinding GetSchema(IReadApi api)
        {
            var descriptor = BindingBaseFind.Get(BinaryCodecContracts.Get(ClusterClientSerial.Resolve(this)), ApiReader.Get(api));
            if (descriptor == null) throw new IncidentException(IdentityFactory.Create("9RQGOMGF"), Array.Empty<string>());
            if (ShortId.TryParse(ProgramDescriptorProgramId.Get(descriptor), out var programId) == false) throw new IncidentException(IdentityFactory.Create("A91CAFHA"), Array.Empty<string>());
            if (ShortId.TryParse(ProgramDescriptorClassId.Get(descriptor), out var checkId) == false) throw new IncidentException(IdentityFactory.Create("C74834X9"), Array.Empty<string>());
            if (ShortId.TryParse(ProgramDescriptorRevisionId.Get(descriptor), out checkId) == false) throw new IncidentException(IdentityFactory.Create("J18B270T"), Array.Empty<string>());
            var probe = new GraphSource(programId);
            var index = assetEntries.BinarySearch(probe);
            // A search result below the stored bound means no binding matches programId and raises
            // an incident.
            if (index < EmbeddedData.ReadInt32(13772)) throw new IncidentException(IdentityFactory.Create("MIM94LQ7"), Array.Empty<string>());
            var binding = assetEntries[index];
            // Exempt bindings return before any charge, so Advance is never called for them.
            if (binding.IsReadOnly) return binding;

            // The base cost is taken from the request's limits. Below a stored bound it is scaled
            // by a stored multiplier; otherwise it is used as is. With a base b under the bound
            // and multiplier m, cost is b·m.
            long cost = LatencyLimit.Get(ReadApiLatency.Get(api)) < EmbeddedData.ReadInt32(13776)
                ? LatencyLimit.Get(ReadApiLatency.Get(api)) * EmbeddedData.ReadInt32(13780)
                : LatencyLimit.Get(ReadApiLatency.Get(api));
            var charge = cost;
            // Only charges at or above the stored bound are scaled again by the request's
            // limitation tier. Smaller charges pass through unchanged.
            if (charge >= EmbeddedData.ReadInt32(13784))
            {
                switch (LatencyLimitation.Get(ReadApiLatency.Get(api)))
                {
                    case Limitation.None:
                        charge = cost * EmbeddedData.ReadInt32(13788);
                        break;
                    case Limitation.Low:
                        charge = cost * EmbeddedData.ReadInt32(13792);
                        break;
                    case Limitation.Medium:
                        charge = cost * EmbeddedData.ReadInt32(13796);
                        break;
                    case Limitation.High:
                        charge = cost * EmbeddedData.ReadInt64(13800);
                        break;
                    case Limitation.Maximum:
                        charge = cost * EmbeddedData.ReadInt64(13808);
                        break;
                    // A tier outside the listed cases gets a fixed stored charge, not one scaled
                    // from cost.
                    default:
                        charge = EmbeddedData.ReadInt32(13816);
                        break;
                }
            }

            // The charge is recorded against the program's key only after every lookup has
            // succeeded, so a failed request is never charged.
            Advance(programId.Key, charge);
            return binding;
        }

        private IArchiveService GetBin(IWrite write)
        {
            // Takes the same path as GetSchema, but keys the descriptor by the write's offset. The
            // parsed program id is then turned into the key used by the long overload.
            var descriptor = BindingBaseFind.Get(BinaryCodecContracts.Get(ClusterClientSerial.Resolve(this)), WritePcr.ReadOffset(write));
            if (descriptor == null) throw new IncidentException(IdentityFactory.Create("Z6JV053K"), Array.Empty<string>());
            if (ShortId.TryParse(ProgramDescriptorProgramId.Get(descriptor), out var programId) == false) throw new IncidentException(IdentityFactory.Create("Z17U813Z"), Array.Empty<string>());
            return GetBin(IdentityConverter.ToKey(programId));
        }

        private IArchiveService GetBin(long key)
        {
            // The probe holds only the key. The search depends on bundleEntries ordering its
            // entries by that key.
            var package = new SyncPackage(key);
            var index = bundleEntries.BinarySearch(package);
            if (index < EmbeddedData.ReadInt32(13820)) throw new IncidentException(IdentityFactory.Create("YTHQC4J0"), Array.Empty<string>());
            return bundleEntries[index];
        }

        private IProgramBinder GetSpread(IProgramBinder binder)
        {
            // The binder itself is the probe. The stored entry that compares equal is returned,
            // which may be a different instance.
            var index = dependencyEntries.BinarySearch(binder);
            if (index < EmbeddedData.ReadInt32(13824)) throw new IncidentException(IdentityFactory.Create("3ZUN5KG5"), Array.Empty<string>());
            return dependencyEntries[index];
        }

        public IPartitionInfo GetApparatus(ShortId id, IEnumerable<IPartitionInfo> partitions)
        {
            // Scans the partitions in order and returns the first whose id compares equal to id.
            // An empty sequence, or one with no match, raises an incident.
            foreach (var partition in partitions)
            {
                var partitionId = PartitionInfoConfigurationId.Get(partition);
                if (ShortIdCompareTo.Compare(ref partitionId, id) == 0) return partition;
            }

            throw new IncidentException(IdentityFactory.Create("WB9E10XY"), Array.Empty<string>());
        }

        public ShortId ApparatusId => ownerId;
        public string Realm
        { 
            get
            {
                return bundlePath;
            }
        }

        public ShortId RealmId => parentId;

        public IBinaryCodec Serial => context2;

        public IWriterHost Transactor
        {
            get => tracker;
            internal set => tracker = value;
        }

        public IGraph Read(int source, IEnumerable<IWhere> conditions, int skip, int take, Consistency consistency, DateTime asOf, CancellationToken cancellationToken)
        {
            // The strict flag is 1 only when consistency equals the stored value. The other query
            // settings come from stored defaults rather than from the caller.
            var strict = (int)consistency == EmbeddedData.ReadInt32(13828) ? 1 : 0;
            var query = new ReadQuery(source, conditions, skip, take, (Isolation)EmbeddedData.ReadInt32(13832), consistency, asOf, (AggLock)EmbeddedData.ReadInt32(13836), (Nibble)EmbeddedData.ReadInt32(13840), new LatencyRecord(strict, (Limitation)EmbeddedData.ReadInt32(13844), EmbeddedData.ReadInt32(13848), "IDENTITY"), EmbeddedData.ReadInt32(13852), "IDENTITY");
            // Hands the built query to the two-argument overload, so this path gets the same
            // registration, track and charging checks.
            return Read(query, cancellationToken);
        }

        public IGraph Read(IReadApi api, CancellationToken cancellationToken)
        {
            var descriptor = BindingBaseFind.Get(BinaryCodecContracts.Get(ClusterClientSerial.Resolve(this)), ApiReader.Get(api));
            if (descriptor == null) throw new IncidentException(IdentityFactory.Create("M24RW6RQ"), Array.Empty<string>());
            if (ShortId.TryParse(ProgramDescriptorProgramId.Get(descriptor), out var programId) == false) throw new IncidentException(IdentityFactory.Create("EFK55F79"), Array.Empty<string>());
            // Programs that are not registered are rejected before any archive lookup or charge.
            if (!Contains(programId)) throw new IncidentException(IdentityFactory.Create("AZ0TGZEH"), Array.Empty<string>());
            var track = TrackConverter.Get(GetBin(programId.Key));
            bool denied;
            // Admin and two stored track values read one stored flag, and every other track reads
            // another. A nonzero flag denies the read.
            if (track == Track.Admin || (int)track == EmbeddedData.ReadInt32(13856) || (int)track == EmbeddedData.ReadInt32(13860))
            {
                denied = EmbeddedData.ReadInt32(13864) != 0;
            }
            else
            {
                denied = EmbeddedData.ReadInt32(13868) != 0;
            }

            if (denied)
            {
                var errorId = IdentityFactory.Create("XJ39XW3X");
                // The incident's arguments array has a stored length. The track name goes at a
                // stored position.
                var arguments = new string[EmbeddedData.ReadInt32(13872)];
                arguments[EmbeddedData.ReadInt32(13876)] = track.ToString();
                throw new IncidentException(errorId, arguments);
            }

            // GetSchema charges before Bind runs, so a bind that fails has already been charged.
            var graph = GetSchema(api).Bind(api, cancellationToken);
            // The graph's link is attached to a resolver built from the router's context and the
            // request's cache policy.
            GraphSource2ResolverSetter.Get(GraphWrapper.GetLink(graph), new ProductResolver(ClusterClientSerial.Resolve(this), ApiCachePolicy.Get(api)));
            return graph;
        }

        private byte[] GetGraph(byte[] payload, Compress compress, CancellationToken cancellationToken)
        {
            // The payload is decoded with the caller's compression setting. The reply is encoded
            // with that same setting.
            var decoded = ClusterClientSerial.Resolve(this).Deserialize<ReadQuery>(payload, compress);
            if (decoded == null) throw new IncidentException(IdentityFactory.Create("9GWDZJXY"), Array.Empty<string>());
            var graph = Read(decoded, cancellationToken);
            return ClusterClientSerial.Resolve(this).Serialize<GraphSource2>(GraphWrapper.GetLink(graph), compress);
        }
    }
}
