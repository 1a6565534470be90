/*
 * Starts one listener per realm and routes work to the cluster client that owns each program. A
 * realm comes either from a local folder, whose bootstrap is built in place, or from a web
 * address, whose bootstrap record is first read from a remote registry and then goes through the
 * same start path. Publishing a profile loads its settings into the realm's client. It then
 * records, per page and record id, which client owns that id in a shared map. Reads, writes and
 * invokes look the program up in the codec's registry and then in that map, so a program only
 * routes once its profile has been published. A static method asks a web service whether a given
 * version exists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using BelteRia.Bind;
using BelteRia.Bind.Interfaces;
using BelteRia.Identity;
using BelteRia.Reference;
using BelteRia.Registry.Interfaces;
using Microsoft.Extensions.Logging;

namespace Ledger
{
    /// <summary>
    /// Holds two maps that every method shares: realm id to its running listener, and program
    /// record id to the cluster client that serves it.
    /// </summary>
    public sealed class RealmClient :   IRealmController
    {

        readonly ILoggerFactory _loggerFactory;
        readonly ILogger logger;
        readonly IIncidentService _incidentService;
        readonly IRecordResolver _root;


        static string _serviceName;
        static string _processName;
        static string _ipAddress;

        /// <summary>
        /// Static, so the result of the last version check is shared by all instances and by every
        /// reader of IsActive.
        /// </summary>
        static bool _isActive = false;
        public static bool IsActive {
            get => _isActive; 
            private set => _isActive = value;
        }

        static string ipPort;

        readonly IBinaryCodec serial;

        /// <summary>
        /// Random per instance and passed to every router boot, every profile configure and every
        /// routed request, so all realms started by one client share the same machine id.
        /// </summary>
        private readonly ShortId _machineId = ShortId.CreateRandom();

        /// <summary>
        /// Count of one, used as a lock around listener lookup and creation in the bootstrap start
        /// path and around the lookup in Download (which boots through that path, so it releases
        /// first), and released there in a finally block.
        /// </summary>
        readonly SemaphoreSlim _isolateSet = new SemaphoreSlim(1,1);
        /// <summary>
        /// One entry per realm id; Dictionary.Add throws on a second insert of the same id, so each
        /// start path checks TryGetValue first.
        /// </summary>
        readonly Dictionary<ShortId, ActiveListener> _listeners = new Dictionary<ShortId, ActiveListener>();
        /// <summary>
        /// Filled by publishing; TryAdd keeps the first client stored for an id, so a later profile
        /// naming the same page or record id does not move it to another realm.
        /// </summary>
        readonly Dictionary<ShortId, IClusterClient> _agents = new Dictionary<ShortId, IClusterClient>();

        /// <summary>
        /// Accepts a letter followed by letters, digits or underscores, e.g. "Orders_1" passes
        /// while "1Orders" and "my-realm" fail.
        /// </summary>
        Regex _isName = new Regex(@"^[a-zA-Z][a-zA-Z0-9_]*$");
        Regex _isAbsolute = new Regex(@"^(?:[0-9]{1,3}\.){3}[0-9]{1,3}$");

        public RealmClient(ILoggerFactory loggerFactory, IRecordResolver root)
        {
            _loggerFactory = loggerFactory;
            logger = loggerFactory.CreateLogger("ISession");

            // The codec created here also carries the program registry that every lookup in this
            // class reads through Serial.Registry.
            serial = new ReferenceStore();
            _root = root;
            _incidentService = new IncidentService(Serial);
        }

        public IBinaryCodec Serial => serial;


        /// <summary>
        /// Yields a new random id on each read, not a stored one.
        /// </summary>
        public string Identifier => ShortId.CreateRandom().ToString();

        public void Boot(Uri bootSectorFilePath, string realmId, CancellationToken cancellationToken)
        {
            throw new NotImplementedException("Boot from BootSector File");
        }

        /// <summary>
        /// Starts a listener for one realm. A file URI names the realm folder directly and is
        /// booted locally; an http or https URI is resolved through the remote registry by BootUri;
        /// any other scheme throws.
        /// </summary>
        public void Boot(Uri realmPath, ushort port, string containerIp, Uri? certificate, CancellationToken cancellationToken)
        {
            
            // An empty container address falls back to "localhost", and "localhost" itself skips
            // the pattern check; anything else must look like a dotted address, or the boot stops
            // before any path work.
            if (string.IsNullOrEmpty(containerIp))
            {
                containerIp = "localhost";
            }
            else if (string.Compare(containerIp, "localhost", StringComparison.Ordinal) != 0)
            {
                var match = _isAbsolute.Match(containerIp);

                if (!match.Success)
                {
                    var id = ShortId.Parse("34VRSGQM");
                    throw new IncidentException(id, new[] { containerIp });
                }

            }
            if (realmPath.IsFile)
            {
                var segments = new string[realmPath.Segments.Length - 1];
                if (segments.Length < 1)
                {
                    throw new IncidentException(ShortId.Parse("2BT8EF1G"), Array.Empty<string>());
                }
                
                for (var i = 1; i < realmPath.Segments.Length; i++){
                    segments[i - 1] = realmPath.Segments[i].EndsWith('/') ||  realmPath.Segments[i].EndsWith('\\') ? realmPath.Segments[i]
                        .Remove(realmPath.Segments[i].Length - 1) :  realmPath.Segments[i];

                }
                // The last segment is both the realm name, which must pass the name pattern, and
                // the text parsed as the realm id, so the folder name has to satisfy both rules.
                var name = segments[segments.Length - 1];
                var match = _isName.Match(name); 
                if (!match.Success)
                {
                    throw new IncidentException(
                        ShortId.Parse("BDSTHGVO"), new[]{name});
                }

                if (!ShortId.TryParse(
                        segments[segments.Length - 1],
                        out ShortId realmId))
                {
                    throw new IncidentException(ShortId.Parse("KIO37B51"), Array.Empty<string>());
                }

                // An already-listening realm is left untouched, and the method returns without
                // starting a second listener.
                if (!_listeners.TryGetValue(realmId,out ActiveListener? listener))
                {
                    // The bootstrap is built from the folder path itself. LocalPath keeps the
                    // server name of UNC shares, the drive letter and unescaped characters.
                    var filename = realmPath.LocalPath;

                    var agent = new ApiRouter(_loggerFactory, _machineId, name, realmId, Serial,
                        new ApiPipeline(Serial, _incidentService), _incidentService, _root);

                    IBootStrap bootStrap = ApplianceIsolator.CreateAutoBootStrap(filename, name, realmId, port);

                    // The router is booted with the bootstrap before a listener is built around
                    // it, so the listener starts over a ready router.
                    agent.Boot(bootStrap, _machineId, cancellationToken);

                    listener = _root.LogResolution(_loggerFactory.CreateLogger("IListener"), agent, containerIp);

                    // An IncidentException from Start is handed to agent.Compile and not rethrown,
                    // so the listener is still added to the map below.
                    try {
                        listener.Resume(bootStrap.Listen, port);    
                    }
                    catch (IncidentException e)
                    {
                        var record = agent.Compile(e, Compress.None, cancellationToken);
                    }
                    
                    _listeners.Add(realmId,listener);

                }
                return;
            }
            // Only http and https reach the registry lookup; the client returned by BootUri is not
            // needed here because the listener is already registered by then.
            if (string.CompareOrdinal(realmPath.Scheme, "http") != 0 && string.CompareOrdinal(realmPath.Scheme, "https") != 0)
            {
                throw new IncidentException(
                    ShortId.Parse("7PR2W6IJ"), new []{realmPath.Scheme});
            }
            var result = BootUri(realmPath, port, containerIp, certificate, cancellationToken);
        }

        /// <summary>
        /// Resolves a web realm path through the registry. The path must hold a registry key and a
        /// realm id. The bootstrap record whose LinearId8 field equals that key is read from the
        /// host named in the URI, and the resulting bootstrap is booted like a local one.
        /// </summary>
        IClusterClient BootUri(Uri realmPath, ushort port, string containerIp,Uri? certificate,CancellationToken cancellationToken)
        {
            var segments = new string[realmPath.Segments.Length - 1];
            if (segments.Length < 2)
            {
                throw new IncidentException(ShortId.Parse("V80WVWG4"), Array.Empty<string>());
            }
            
            for (var i = 1; i < realmPath.Segments.Length; i++){
                segments[i - 1] = realmPath.Segments[i].EndsWith('/') ||  realmPath.Segments[i].EndsWith('\\') ? realmPath.Segments[i]
                    .Remove(realmPath.Segments[i].Length - 1) :  realmPath.Segments[i];
            }

            if (!ShortId.TryParse(segments[segments.Length-1],out ShortId realmId))
            {
                throw new IncidentException(ShortId.Parse("EYFDWM9E"), Array.Empty<string>());
            }

            if (!ShortId.TryParse(segments[segments.Length-2],out ShortId registryId))
            {
                throw new IncidentException(ShortId.Parse("06YJ7W9Y"), Array.Empty<string>());
            }

            // The key is matched as the raw segment text, not as the parsed id, so its spelling
            // must match the stored field value.
            var registryKey = segments[segments.Length - 2];

            // The bootstrap program definition must be known to the local registry, because its
            // table and its LinearId8 field name build the where clause.
            var program = Serial.Registry.GetProgram(ProgramIds.BootStrap);
            if (program == null)
            {
                throw new IncidentException(ShortId.Parse("CBHTVOJL"), new[] { ProgramIds.BootStrap.ToString() });
            }

            var field = program.GetField("LinearId8");
            if (field == null)
            {
                throw new IncidentException(ShortId.Parse("IP5LJNAI"), new[] { program.Name });
            }

            var programId = ProgramIds.BootStrap;
            var where = new Collection<IWhere>();
            where.Add(new WhereCondition(Union.And, program.ClassId, field.Name, Equate.Equal, new[] { registryKey }, 0, "IDENTITY"));
            // A single equality condition read with strong consistency at the current UTC time,
            // with AggLock and Nibble left at None.
            var query = new ReadQuery(programId, where, 0, 0, Isolation.Normal, Consistency.Strong, DateTime.UtcNow,
                AggLock.None, Nibble.None, new LatencyRecord(0, Limitation.None, 0, "IDENTITY"), 0, "IDENTITY");

            // The certificate, when given, is passed by path only. The registry connection uses
            // the realm URI's host and the same port the listener will use.
            var certificatePath = certificate != null ? certificate.LocalPath : null;
            var connections = new[] { new ConnectionSettings(realmPath.Host, port, certificatePath, 0, "IDENTITY") };
            var bundle = new ResourceBundle("REGISTRY", ExportFormat.Default, connections, 0, "IDENTITY");

            // The realm id is passed twice as the read's scope strings. A null result and an empty
            // result throw different incidents, and the second one names the realm and key.
            var gather = _root.ResolveRecord(Serial, bundle).Forward<ReadQuery, GraphSource2>(query, 0, false,
                realmId.ToString(), realmId.ToString(), Compress.None, cancellationToken);

            if (gather == null)
            {
                throw new IncidentException(ShortId.Parse("1KXIFTSW"), Array.Empty<string>());
            }

            if (gather.Binary.Length == 0)
            {
                throw new IncidentException(ShortId.Parse("BGA4Z1TZ"), realmId, new[] { registryKey });
            }

            // A resolver is attached only when the read did not return one, since Product needs it
            // to turn the graph into a BootstrapConfig.
            if (gather.Resolver == null)
            {
                gather.Resolver = new ProductResolver(Serial, query.Pcr);
            }

            var raven = gather.Product<BootstrapConfig>();
            if (raven == null)
            {
                throw new IncidentException(ShortId.Parse("FCYXLOEN"), Array.Empty<string>());
            }
            
            // Endpoints whose address is exactly "$usePars" are rewritten to the registry host and
            // the caller's port, so a stored bootstrap can point back to wherever it was fetched
            // from.
            foreach (var rune in raven.Locations)
            {
                foreach (var rain in rune.Endpoints)
                {
                    if (string.Compare(rain.Uri,"$usePars",StringComparison.Ordinal)==0)
                    {
                        rain.Uri = realmPath.Host;
                        rain.Port = port;
                    }
                }
            }
            return Boot(raven, port, containerIp, cancellationToken);
        }

        /// <summary>
        /// Shared start path for a loaded bootstrap. When the realm already listens it returns the
        /// existing client; otherwise it validates the name, boots a router, starts a listener and
        /// stores it. The realm id comes from the bootstrap, not from the URI.
        /// </summary>
        IClusterClient Boot(IBootStrap bootStrap, ushort port, string containerIp, CancellationToken cancellationToken)
        {
            if (!ShortId.TryParse(bootStrap.RealmId, out ShortId realmId))
            {
                throw new IncidentException(ShortId.Parse("AZEHIXY4"), Array.Empty<string>());
            }

            ActiveListener? listener;
            _isolateSet.Wait(cancellationToken);
            try
            {
                // An already-listening realm returns its client straight away, and the finally
                // block still releases the semaphore.
                if (_listeners.TryGetValue(realmId, out listener))
                {
                    return listener.Realm;
                }

                if (!_isName.Match(bootStrap.Realm).Success)
                {
                    throw new IncidentException(ShortId.Parse("LQ0GXKIV"), new[] { bootStrap.Realm });
                }

                var agent = new ApiRouter(_loggerFactory, _machineId, bootStrap.Realm, realmId, Serial,
                    new ApiPipeline(Serial, _incidentService), _incidentService, _root);
                agent.Boot(bootStrap, _machineId, cancellationToken);

                // _root.LogResolution builds the listener that wraps the router for the given
                // container address.
                listener = _root.LogResolution(_loggerFactory.CreateLogger("IListener"), agent, containerIp);

                try
                {
                    // As in the file path, a failed Start is compiled by the router and the
                    // listener is stored anyway.
                    listener.Resume(bootStrap.Listen, port);
                }
                catch (IncidentException e)
                {
                    var record = agent.Compile(e, Compress.None, cancellationToken);
                }

                _listeners.Add(realmId, listener);
            }
            finally
            {
                _isolateSet.Release();
            }

            // listener is set on every path that reaches here, either by the lookup or by the
            // newly built listener.
            return listener.Realm;
        }

        /// <summary>
        /// Loads a profile for a realm and makes its programs routable. For a file URI the folder
        /// before the last segment is the realm and the last segment is the profile id. The realm
        /// is started if needed, the profile is read from it and applied, and its page and record
        /// ids are mapped to the realm's client. http and https go through PublishUri.
        /// </summary>
        public void Publish(Uri profilePath, ushort port, string containerIp, Uri? certificate, CancellationToken cancellationToken)
        {
            if (profilePath.IsFile)
            {
                var segments = new string[profilePath.Segments.Length - 1];
                if (segments.Length < 2)
                {
                    throw new IncidentException(ShortId.Parse("TXB5CD2W"), new[] { profilePath.OriginalString });
                }

                for (var i = 1; i < profilePath.Segments.Length; i++)
                {
                    segments[i - 1] = profilePath.Segments[i].EndsWith('/') || profilePath.Segments[i].EndsWith('\\') ? profilePath.Segments[i]
                        .Remove(profilePath.Segments[i].Length - 1) : profilePath.Segments[i];
                }

                var name = segments[segments.Length - 2];
                if (!_isName.Match(name).Success)
                {
                    throw new IncidentException(ShortId.Parse("XQ6XYFIR"), new[] { name });
                }

                if (!ShortId.TryParse(segments[segments.Length - 2], out ShortId realmId))
                {
                    throw new IncidentException(ShortId.Parse("IB8JWG78"), new[] { segments[segments.Length - 2] });
                }

                if (!ShortId.TryParse(segments[segments.Length - 1], out ShortId profileId))
                {
                    throw new IncidentException(ShortId.Parse("X758LHC3"), new[] { segments[segments.Length - 1] });
                }

                if (!_listeners.TryGetValue(realmId, out ActiveListener? listener))
                {
                    var agent = new ApiRouter(_loggerFactory, _machineId, name, realmId, Serial,
                        new ApiPipeline(Serial, _incidentService), _incidentService, _root);

                    var path = string.Empty;
                    // Joins every segment except the profile one with the platform separator; the
                    // example above gives srv/realms/Main on Linux, before the root is restored
                    // below.
                    for (var i = 0; i < segments.Length - 1; i++)
                    {
                        if (i == 0)
                        {
                            path = string.Concat(path, segments[i]);
                        }
                        else
                        {
                            path = string.Concat(path, Path.DirectorySeparatorChar.ToString(), segments[i]);
                        }
                    }

                    if (string.IsNullOrEmpty(containerIp))
                    {
                        containerIp = "localhost";
                    }
                    else if (string.Compare(containerIp, "localhost", StringComparison.Ordinal) != 0)
                    {
                        if (!_isAbsolute.Match(containerIp).Success)
                        {
                            throw new IncidentException(ShortId.Parse("YAVY4QJN"), new[] { containerIp });
                        }
                    }

                    // For a UNC path the server name is not among the segments, so it is put back
                    // in front as two separators, the host and one more separator.
                    if (profilePath.IsUnc)
                    {
                        path = $"{Path.DirectorySeparatorChar}{Path.DirectorySeparatorChar}{profilePath.IdnHost}{Path.DirectorySeparatorChar}{path}";
                    }

                    // On non-Windows systems the leading root lost when the segments were split is
                    // added back, turning srv/realms/Main into /srv/realms/Main.
                    if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                    {
                        if (path.IndexOf('/') != 0)
                            path = $"{Path.DirectorySeparatorChar}{path}";
                    }

                    IBootStrap bootStrap = ApplianceIsolator.CreateAutoBootStrap(Uri.UnescapeDataString(path), name, realmId, port);
                    agent.Boot(bootStrap, _machineId, cancellationToken);

                    listener = _root.LogResolution(_loggerFactory.CreateLogger("IListener"), agent, containerIp);

                    try
                    {
                        listener.Resume(bootStrap.Listen, port);
                    }
                    catch (IncidentException e)
                    {
                        var record = agent.Compile(e, Compress.None, cancellationToken);
                    }

                    _listeners.Add(realmId, listener);
                }

                // The profile is read through the realm's own client rather than the registry, by
                // matching the LinearId8 field to the profile id in invariant-culture text.
                var program = Serial.Registry.GetProgram(ProgramIds.Profile);
                if (program == null)
                {
                    throw new IncidentException(ShortId.Parse("FGP5USQJ"), new[] { ProgramIds.Profile.ToString() });
                }

                var field = program.GetField("LinearId8");
                if (field == null)
                {
                    throw new IncidentException(ShortId.Parse("ON6OUNX2"), new[] { program.Name });
                }

                var owner = listener.Realm;
                var programId = ProgramIds.Profile;
                var where = new Collection<IWhere>();
                where.Add(new WhereCondition(Union.And, program.ClassId, field.Name, Equate.Equal,
                    new[] { profileId.ToString(CultureInfo.InvariantCulture) }, 0, "IDENTITY"));

                var graph = owner.Read(programId, where, 0, 0, Consistency.Strong, DateTime.UtcNow, cancellationToken);
                if (graph == null)
                {
                    throw new IncidentException(ShortId.Parse("1CUBH1K9"), Array.Empty<string>());
                }

                if (graph.Binary.Length == 0)
                {
                    throw new IncidentException(ShortId.Parse("FYSE561Y"), profileId, Array.Empty<string>());
                }

                var profile = graph.Product<StoredProfile>();
                if (profile == null)
                {
                    throw new IncidentException(ShortId.Parse("OXTE3G50"), Array.Empty<string>());
                }

                foreach (var settings in profile.Configurations)
                {
                    foreach (var page in settings.Programs)
                    {
                        logger.LogInformation($"Publish Program {page.Name} ({page.File}){Environment.NewLine}WritePath: {page.Location}{Environment.NewLine}ReadPath: {page.Folder}");
                    }
                }

                // Configure runs before any id is mapped, so if it throws, no program from this
                // profile becomes routable.
                listener.Realm.Configure(profile, _machineId, cancellationToken);

                foreach (var settings in profile.Configurations)
                {
                    foreach (var page in settings.Programs)
                    {
                        // Page and record ids are parsed as ShortId here, so a malformed id throws
                        // part way through and leaves the ids before it mapped.
                        _agents.TryAdd(ShortId.Parse(page.Name), listener.Realm);
                    }
                }

                foreach (var record in profile.Locations)
                {
                    _agents.TryAdd(ShortId.Parse(record.Name), listener.Realm);
                }
                return;
            }
            if (string.CompareOrdinal(profilePath.Scheme, "http") != 0 && string.CompareOrdinal(profilePath.Scheme, "https") != 0)
            {
                throw new IncidentException(
                    ShortId.Parse("3AQISFNL"), new[] { profilePath.Scheme });
            }
            PublishUri(profilePath, port, containerIp, certificate, cancellationToken);
        }

        /// <summary>
        /// Web counterpart of Publish. It reads the profile record from the registry at the URI's
        /// host, rewrites "$usePars" endpoints to that host and port, and hands the profile to
        /// Configure, which starts or reuses the realm.
        /// </summary>
        void PublishUri(Uri profilePath, ushort port, string containerIp, Uri? certificate, CancellationToken cancellationToken)
        {
            var segments = new string[profilePath.Segments.Length - 1];
            if (segments.Length < 2)
            {
                throw new IncidentException(ShortId.Parse("GIUOXVMP"), new[] { segments.Length.ToString() });
            }

            for (var i = 1; i < profilePath.Segments.Length; i++)
            {
                segments[i - 1] = profilePath.Segments[i].EndsWith('/') || profilePath.Segments[i].EndsWith('\\') ? profilePath.Segments[i]
                    .Remove(profilePath.Segments[i].Length - 1) : profilePath.Segments[i];
            }

            if (!ShortId.TryParse(segments[segments.Length - 1], out ShortId realmId))
            {
                throw new IncidentException(ShortId.Parse("Q6UKMPHA"), new[] { segments[segments.Length - 1] });
            }

            // The profile key must parse as an id, but the where clause below uses the raw segment
            // text.
            if (!ShortId.TryParse(segments[segments.Length - 2], out ShortId profileId))
            {
                throw new IncidentException(ShortId.Parse("OQADND7X"), new[] { segments[segments.Length - 2] });
            }

            var profileKey = segments[segments.Length - 2];

            var program = Serial.Registry.GetProgram(ProgramIds.Profile);
            if (program == null)
            {
                throw new IncidentException(ShortId.Parse("101SKV4Q"), new[] { ProgramIds.Profile.ToString() });
            }

            var field = program.GetField("LinearId8");
            if (field == null)
            {
                throw new IncidentException(ShortId.Parse("H4OE16QR"), new[] { program.Name });
            }

            var programId = ProgramIds.Profile;
            var where = new Collection<IWhere>();
            where.Add(new WhereCondition(Union.And, program.ClassId, field.Name, Equate.Equal, new[] { profileKey }, 0, "IDENTITY"));
            var query = new ReadQuery(programId, where, 0, 0, Isolation.Normal, Consistency.Strong, DateTime.UtcNow,
                AggLock.None, Nibble.None, new LatencyRecord(0, Limitation.None, 0, "IDENTITY"), 0, "IDENTITY");

            string? certificatePath;
            if (certificate == null)
            {
                certificatePath = null;
            }
            else
            {
                certificatePath = certificate.LocalPath;
            }

            var connections = new[] { new ConnectionSettings(profilePath.Host, port, certificatePath, 0, "IDENTITY") };
            var bundle = new ResourceBundle("REGISTRY", ExportFormat.Default, connections, 0, "IDENTITY");

            var gather = _root.ResolveRecord(Serial, bundle).Forward<ReadQuery, GraphSource2>(query, 0, false,
                realmId.ToString(), realmId.ToString(), Compress.None, cancellationToken);

            if (gather == null)
            {
                throw new IncidentException(ShortId.Parse("N7OGXCYJ"), Array.Empty<string>());
            }

            if (gather.Binary.Length == 0)
            {
                throw new IncidentException(ShortId.Parse("3SVOW4FB"), realmId, new[] { profileKey });
            }

            if (gather.Resolver == null)
            {
                gather.Resolver = new ProductResolver(Serial, query.Pcr);
            }

            var profile = gather.Product<StoredProfile>();
            if (profile == null)
            {
                throw new IncidentException(ShortId.Parse("95JF64AZ"), Array.Empty<string>());
            }

            foreach (var record in profile.Locations)
            {
                foreach (var endpoint in record.Endpoints)
                {
                    if (string.Compare(endpoint.Uri, "$usePars", StringComparison.Ordinal) == 0)
                    {
                        endpoint.Uri = profilePath.Host;
                        endpoint.Port = port;
                    }
                }
            }

            Configure(profile, profilePath.Host, port, containerIp, cancellationToken);
        }

        /// <summary>
        /// Gets a running client for the profile's realm, logs each page's paths, configures the
        /// client, then maps every page and record id to it with TryAdd, keeping any earlier
        /// mapping.
        /// </summary>
        void Configure(IProfile profile, string realmHost, ushort realmPort, string? ipAddress, CancellationToken cancellationToken)
        {
            var client = Download(profile, realmHost, realmPort, ipAddress, cancellationToken);

            foreach (var settings in profile.Configurations)
            {
                foreach (var page in settings.Programs)
                {
                    logger.LogInformation($"Publish Program {page.Name} ({page.File}){Environment.NewLine}WritePath: {page.Location}{Environment.NewLine}ReadPath: {page.Folder}");
                }
            }

            client.Configure(profile, _machineId, cancellationToken);

            foreach (var settings in profile.Configurations)
            {
                foreach (var page in settings.Programs)
                {
                    _agents.TryAdd(ShortId.Parse(page.Name), client);
                }
            }

            foreach (var record in profile.Locations)
            {
                _agents.TryAdd(ShortId.Parse(record.Name), client);
            }
        }

        /// <summary>
        /// Returns the realm's client when its listener exists and reports IsActive. Otherwise it
        /// boots the realm from the profile's host endpoints through BootUri. It throws when no
        /// client results.
        /// </summary>
        IClusterClient Download(IProfile profile, string realmHost, ushort realmPort, string? ipAddress, CancellationToken cancellationToken)
        {
            if (!ShortId.TryParse(profile.Boot.RealmId, out ShortId realmId))
            {
                throw new IncidentException(ShortId.Parse("AZEHIXY4"), Array.Empty<string>());
            }

            IClusterClient? result = null;

            _isolateSet.Wait(cancellationToken);
            try
            {
                if (_listeners.TryGetValue(realmId, out ActiveListener? listener))
                {
                    result = listener.Realm;
                }
            }
            finally
            {
                _isolateSet.Release();
            }

            if (result != null)
            {
                if (result.Booted)
                {
                    return result;
                }
            }

            if (!ShortId.TryParse(profile.Boot.Location.Name, out ShortId hostId))
            {
                throw new IncidentException(ShortId.Parse("FZRV6PVS"), Array.Empty<string>());
            }

            var isMatch = hostId.Key.CompareTo(0L) == 0;

            // Only the first endpoint is used, because the loop breaks after BootUri returns.
            // With no endpoints, result keeps whatever the lookup found, and only a null
            // result throws below.
            foreach (var endpoint in profile.Boot.Location.Endpoints)
            {
                if (isMatch)
                {
                    throw new IncidentException(ShortId.Parse("NQ2T8TCJ"), Array.Empty<string>());
                }

                if (endpoint.Uri.StartsWith("$usePars"))
                {
                    endpoint.Uri = endpoint.Uri.Replace("$usePars", string.Concat("http://", realmHost));
                    endpoint.Port = realmPort;
                }

                if (string.IsNullOrEmpty(ipAddress))
                {
                    ipAddress = "localhost";
                }
                else if (string.Compare(ipAddress, "localhost", StringComparison.Ordinal) != 0)
                {
                    var match = _isAbsolute.Match(ipAddress);

                    if (!match.Success)
                    {
                        throw new IncidentException(ShortId.Parse("YAVY4QJN"), new[] { ipAddress });
                    }
                }

                // The endpoint certificate, when present, is turned into a URI so BootUri can
                // pass its path to the registry connection.
                var realmIdCert = endpoint.Certificate == null ? null : new Uri(endpoint.Certificate);

                result = BootUri(new Uri(endpoint.Uri), endpoint.Port, ipAddress, realmIdCert, cancellationToken);
                break;
            }

            var client = result;
            if (result == null)
            {
                throw new IncidentException(ShortId.Parse("QK0WYBW8"), Array.Empty<string>());
            }
            return client;
        }

        /// <summary>
        /// Routes a read by the program's record id to the client that published it. An unknown
        /// program and an unpublished record id throw different incidents, and the second names the
        /// program and record.
        /// </summary>
        public IGraph ReadGraph(IReadApi read, CancellationToken cancellationToken)
        {
            var program = Serial.Registry.GetProgram(read.Pcr);
            
            if (program == null)
            {
                throw new IncidentException(ShortId.Parse("KXO8BFKO"), new[] { read.Pcr.ToString() });
            }

            var machine1 = program;
           
            if (!_agents.TryGetValue(ShortId.Parse(machine1.ProgramId), out IClusterClient? valueAgent))
            {
                throw new IncidentException(ShortId.Parse("HGRDWI9C"), new[] { machine1.Name, machine1.ProgramId });
            }
            
            return valueAgent.Read(read, cancellationToken);
            
        }
        
        /// <summary>
        /// Pairs each write and delete row with the client owning its program inside one collector,
        /// then returns the collector's statistics. The client is looked up only when the program
        /// id changes from the previous row; for example, rows for programs 5, 5, 7 cause two
        /// lookups.
        /// </summary>
        public IStatistics CollectStatistics(IWriteApi write, CancellationToken cancellationToken)
        {
            var stamp = new StatisticsCollector(write.Continuum);
            
            // Starts at zero and carries over from writes into deletes, so a first delete for the
            // same program as the last write reuses that client.
            long reactorId = 0;
            IClusterClient? reactor = null;
            foreach (var row in write.Writes)
            {
                if (reactorId != row.Pcr)
                {
                    var machine = Serial.Registry.GetProgram(row.Pcr);
                    if (machine == null)
                    {
                        throw new IncidentException(ShortId.Parse("TZL9SCEX"), new[] { row.Pcr.ToString() });
                    }

                    var machine1 = machine;
                    if (!_agents.TryGetValue(ShortId.Parse(machine1.ProgramId), out reactor))
                    {
                        throw new IncidentException(ShortId.Parse("4VDKJ2PR"), new[] { machine1.Name, machine1.ProgramId });
                    }

                    reactorId = row.Pcr;
                }
                
                var stampReactor = reactor;
                if (stampReactor == null)
                {
                    throw new IncidentException(ShortId.Parse("V9NG2VA0"), Array.Empty<string>());
                }

                // A positive result from Add stops the whole collection with an incident, and
                // nothing gathered so far is returned.
                if (stamp.Add(stampReactor, row) > 0)
                {
                    throw new IncidentException(ShortId.Parse("8T9DYXVI"), Array.Empty<string>());
                }
            }

            foreach (var row in write.Deletes)
            {
                if (reactorId != row.Pcr)
                {
                    var machine = Serial.Registry.GetProgram(row.Pcr);
                    if (machine == null)
                    {
                        throw new IncidentException(ShortId.Parse("Y509G5ZF"), new[] { row.Pcr.ToString() });
                    }

                    var machine1 = machine;
                    if (!_agents.TryGetValue(ShortId.Parse(machine1.ProgramId), out reactor))
                    {
                        throw new IncidentException(ShortId.Parse("DOIMPGV6"), new[] { machine1.Name, machine1.ProgramId });
                    }

                    reactorId = row.Pcr;
                }

                var stampReactor = reactor;
                if (stampReactor == null)
                {
                    throw new IncidentException(ShortId.Parse("T4NG2VA9"), Array.Empty<string>());
                }

                if (stamp.Add(stampReactor, row) > 0)
                {
                    throw new IncidentException(ShortId.Parse("R01IXKGZ"), Array.Empty<string>());
                }
            }

            return stamp.CollectStatistics(cancellationToken);
        }
        

        /// <summary>
        /// Ping is answered locally by ApiRouter.ExecutePing and serialized as a Pong with the
        /// request's compression. Other calls route by program record id when no realm is named, or
        /// to the named realm's listener, which Boot or Publish must have started.
        /// </summary>
        public byte[] InvokeToBytes(IInvokeApi invoke, CancellationToken cancellationToken)
        {
            if (invoke.Pmr == (int)Api.Ping)
            {
                var ping = ApiRouter.ExecutePing(Serial, _root, invoke, cancellationToken);
                
                return Serial.Serialize<Pong>((Pong)ping, invoke.Compress);
                
            }
            IClusterClient? result;

            if (string.IsNullOrEmpty(invoke.RealmId))
            {
                var valueMachine = Serial.Registry.GetProgram(invoke.Pcr);
                
                if (valueMachine == null)
                {
                    throw new IncidentException(ShortId.Parse("HU90JMOU"), new[] { invoke.Pcr.ToString() });
                }

                var machine = valueMachine;
                if (!_agents.TryGetValue(ShortId.Parse(machine.ProgramId), out result))
                {
                    throw new IncidentException(ShortId.Parse("MF9V3QFU"), new[] { machine.Name, machine.ProgramId });
                }
                
                return result.RouteRequest(invoke, out _, _machineId, cancellationToken);
            }
            else
            {
                // A named realm is parsed as a ShortId and must already be in the listener map;
                // this path does not consult the program map.
                if (!ShortId.TryParse(invoke.RealmId, out ShortId machineId8))
                {
                    throw new IncidentException(ShortId.Parse("FT909HGZ"), Array.Empty<string>());
                }
                if (!_listeners.TryGetValue(machineId8, out ActiveListener? listener))
                {
                    throw new IncidentException(ShortId.Parse("0FD6RXDN"), machineId8, Array.Empty<string>());
                }
                
                return listener.Realm.RouteRequest(invoke, out _, _machineId, cancellationToken);
            }
        }

        /// <summary>
        /// Asks a web service whether a page for the version exists. Dots are dropped from the
        /// version, so "1.2.3" becomes "v123" in the request path. A success status sets the shared
        /// IsActive flag, and any other status clears it.
        /// </summary>
        public static async Task<bool> CheckVersionAsync(string version)
        {
            try
            {
                // Pooled connections live at most 60 seconds, and each request times out after 10
                // seconds.
                var handler = new SocketsHttpHandler { PooledConnectionLifetime = TimeSpan.FromSeconds(60) };
                using (var client = new HttpClient(handler))
                {
                    client.Timeout = TimeSpan.FromSeconds(10);
                    var response = await client.GetAsync(string.Concat("https://versions.example/versions/v", version.Replace(".", ""), ".html")).ConfigureAwait(false);
                    IsActive = response.IsSuccessStatusCode;
                    return IsActive;
                }
            }
            catch
            {
                // Any failure, including a timeout or a network error, returns false and leaves
                // IsActive at its previous value.
                return false;
            }
        }
        
    }
}
