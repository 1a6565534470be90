using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using BelteRia.Bind.Interfaces;
using BelteRia.Identity;
using BelteRia.Reference;
using Microsoft.Extensions.Logging;

namespace Ledger;

public sealed class RealmClient2 : BelteRia.Bind.Interfaces.IHyper
{
    /// <summary>
    /// Null when the constructor's version check yielded false; every operation below then throws
    /// instead of delegating, while Identity falls back to an empty string.
    /// </summary>
    readonly IRealmController? bgP;
    public RealmClient2(ILoggerFactory loggerFactory)
    {
        // Blocks on the asynchronous check by reading Result; when it yields false the field stays
        // null, so construction still completes but later operations throw.
        if(RealmClient.CheckVersionAsync("0.1.0.0").Result)
            bgP = new RealmClient(loggerFactory, new ClientFactory());
    }

    public string Identity => bgP?.Identifier ?? string.Empty;

    public void Boot(Uri bootSectorFilePath, string realmId, CancellationToken cancellationToken)
    {
        // Same guard as in every other operation: without a controller the call fails with an
        // incident carrying one message argument.
        if (bgP == null)
        {
            var id8 = IdentityFactory.FromCode("E0RDOUYP");
            string[] args = new string[1];
            args[0] = "BelteRia HCD Version '0.1.0.0' no longer active or verification service unavailable";
            throw new IncidentException(id8, args);
        }
        bgP.Boot(bootSectorFilePath, realmId, cancellationToken);
    }

    public void Boot(System.Uri realmPath, ushort port, string? containerIp, System.Uri? certificate, System.Threading.CancellationToken cancellationToken)
    {
        if (bgP == null)
        {
            var id8 = IdentityFactory.FromCode("E0RDOUYP");
            string[] args = new string[1];
            args[0] = "BelteRia HCD Version '0.1.0.0' no longer active or verification service unavailable";
            throw new IncidentException(id8, args);
        }
        bgP.Boot(realmPath, port, containerIp, certificate, cancellationToken);
    }

    public void Publish(System.Uri profilePath, ushort port, string? containerIp, System.Uri? certificate, System.Threading.CancellationToken cancellationToken)
    {
        if (bgP == null)
        {
            var id8 = IdentityFactory.FromCode("E0RDOUYP");
            string[] args = new string[1];
            args[0] = "BelteRia HCD Version '0.1.0.0' no longer active or verification service unavailable";
            throw new IncidentException(id8, args);
        }
        bgP.Publish(profilePath, port, containerIp, certificate, cancellationToken);
    }

    public BelteRia.Bind.Interfaces.IGraph Read<T>(System.Collections.Generic.IEnumerable<BelteRia.Bind.Interfaces.IWhere> @where, int offset, int extent, BelteRia.Reference.AggLock aggLock, BelteRia.Reference.Nibble nibble, System.Threading.CancellationToken cancellationToken)
    {
        if (bgP == null)
        {
            var id8 = IdentityFactory.FromCode("E0RDOUYP");
            string[] args = new string[1];
            args[0] = "BelteRia HCD Version '0.1.0.0' no longer active or verification service unavailable";
            throw new IncidentException(id8, args);
        }
        // if T derives from interface IEnumerable
        var isIcollection = typeof(IEnumerable).GetTypeInfo().IsAssignableFrom(typeof(T).GetTypeInfo());
        // Collections are rejected before the interface check, so even an interface type such as
        // IEnumerable<X> fails here with a plain Exception rather than an incident.
        if (isIcollection)
        {
            throw new Exception("Read does not accept a collection");
        }
        // ensure T is not interface, may be class, struct, or primitive type
        if (typeof(T).IsInterface)
        {
            throw new IncidentException(IdentityFactory.FromCode("0TCB3VIG"));
        }
        // The record type must expose a public static PcrHash property, as PcrRecord does; its
        // boxed value is unboxed as int when the query is built.
        var pcrHash = typeof(T).GetProperty("PcrHash", BindingFlags.Public | BindingFlags.Static);
        if (pcrHash == null)
        {
            throw new IncidentException(IdentityFactory.FromCode("QYCZAT8W"));
        }
        object? rhObject = pcrHash.GetValue(null);
        if(rhObject == null)
        {
            throw new IncidentException(IdentityFactory.FromCode("OLAJU52G"));
        }
        var readHashObject = rhObject;
        // Fills the remaining request fields with fixed values: working-set isolation, extant
        // consistency, DateTime.MaxValue as time slice and a zero latency record. It then runs the
        // request through Read(IReadApi), so the resolver step and error wrapping apply here too.
        return  this.Read(new ReadQuery((int)readHashObject, @where, offset, extent,BelteRia.Reference.Isolation.WorkingSet, BelteRia.Reference.Consistency.Extant, DateTime.MaxValue, aggLock, nibble, new LatencyRecord(0,BelteRia.Reference.Limitation.ToTicks,0,"IDENTITY"),  0, "IDENTITY"), cancellationToken);
    }

    public BelteRia.Bind.Interfaces.IReadApi ReadApi<T>(System.Collections.Generic.IEnumerable<BelteRia.Bind.Interfaces.IWhere> @where, int offset, int extent, BelteRia.Reference.Isolation isolation, BelteRia.Reference.Consistency consistency, DateTime timeSlice, BelteRia.Reference.AggLock aggLock, BelteRia.Reference.Nibble nibble, int latencyTicks, BelteRia.Reference.Limitation latencyLimitation)
    {
        if (bgP == null)
        {
            var id8 = IdentityFactory.FromCode("E0RDOUYP");
            string[] args = new string[1];
            args[0] = "BelteRia HCD Version '0.1.0.0' no longer active or verification service unavailable";
            throw new IncidentException(id8, args);
        }
        // if T derives from interface IEnumerable
        var isIcollection = typeof(IEnumerable).GetTypeInfo().IsAssignableFrom(typeof(T).GetTypeInfo());
        if (isIcollection)
        {
            throw new Exception("ReadApi does not accept a collection");
        }
        // ensure T is not interface, may be class, struct, or primitive type
        if (typeof(T).IsInterface)
        {
            throw new IncidentException(IdentityFactory.FromCode("07UNVONW"));
        }
        var pcrHash = typeof(T).GetProperty("PcrHash", BindingFlags.Public | BindingFlags.Static);
        if (pcrHash == null)
        {
            throw new IncidentException(IdentityFactory.FromCode("JPW2404I"));
        }
        var rhObject = pcrHash.GetValue(null);
        if(rhObject == null)
        {
            throw new IncidentException(IdentityFactory.FromCode("EG4KHMQ3"));
        }
        // Unlike Read<T>, returns the request without executing it, with caller-chosen isolation,
        // consistency, time slice and latency, so it can be passed to Read(IReadApi) later.
        return new ReadQuery((int)rhObject, @where, offset, extent, isolation, consistency, timeSlice, aggLock, nibble, new LatencyRecord(latencyTicks, latencyLimitation, 0,"IDENTITY"), 0, "IDENTITY");
    }

    public BelteRia.Bind.Interfaces.IGraph Read(BelteRia.Bind.Interfaces.IReadApi readApi, System.Threading.CancellationToken cancellationToken)
    {
        if (bgP == null)
        {
            var id8 = IdentityFactory.FromCode("E0RDOUYP");
            string[] args = new string[1];
            args[0] = "BelteRia HCD Version '0.1.0.0' no longer active or verification service unavailable";
            throw new IncidentException(id8, args);
        }
        try
        {
            var data = this.bgP.ReadGraph(readApi, cancellationToken);
            // The cast expects the controller to return a GraphSource2; any other graph type
            // throws here and is caught below.
            var graph = (GraphSource2)data;
            // ensure the graph has a resolver
            if (null == graph.Resolver)
            {
                var resolver = new ProductResolver(bgP.Serial, readApi.Pcr);
                graph.Resolver = resolver;
            }
            return data;
        }
        catch (Exception e)
        {
            // Any failure from reading, casting or attaching the resolver is rethrown as one
            // incident type, with the original exception passed along.
            throw new IncidentException(IdentityFactory.FromCode("FC98MDSI"), e);
        }
        
    }

    public BelteRia.Bind.Interfaces.IWhereClause Where<T>(string fieldName, BelteRia.Bind.Interfaces.IFilter filter)
    {
        var bgp = bgP;
        if (bgp == null)
        {
            var id8 = IdentityFactory.FromCode("E0RDOUYP");
            string[] args = new string[1];
            args[0] = "BelteRia HCD Version '0.1.0.0' no longer active or verification service unavailable";
            throw new IncidentException(id8, args);
        }
        // The clause is bound to the controller's ReadApiAgent and keeps T as its type argument;
        // no reflection check on T happens here.
        return new WhereClause<T>(bgp.Serial, fieldName, filter);
    }

    public BelteRia.Bind.Interfaces.IStatistics Write<T>(T principal, System.Threading.CancellationToken cancellationToken)
    {
        if (bgP == null)
        {
            var id8 = IdentityFactory.FromCode("E0RDOUYP");
            string[] args = new string[1];
            args[0] = "BelteRia HCD Version '0.1.0.0' no longer active or verification service unavailable";
            throw new IncidentException(id8, args);
        }
        // if T is already a write api
        var isWriteApi = typeof(IWriteApi).GetTypeInfo().IsAssignableFrom(typeof(T).GetTypeInfo());
        if (isWriteApi)
        {
            var bgp = bgP;
            var wa = (object?)principal as IWriteApi;
            if (null == wa)
            {
                throw new IncidentException(IdentityFactory.FromCode("CUZYDOD6"));
            }
            return bgp.CollectStatistics(wa, cancellationToken);
        }
        // ensure T is not interface, may be class, struct, or primitive type
        if (typeof(T).IsInterface)
        {
            throw new IncidentException(IdentityFactory.FromCode("N51O8BJC"));
        }
        // A type implementing IEnumerable is treated as a collection of its single generic
        // argument, or of its element type for arrays. For List<PcrRecord>, pcrType is PcrRecord
        // and each element becomes its own write operation. Single() requires exactly one generic argument.
        var twoSteps = (typeof(IEnumerable).GetTypeInfo().IsAssignableFrom(typeof(T).GetTypeInfo()));
        var pcrType = twoSteps ? (typeof(T).IsArray ? typeof(T).GetElementType()! : typeof(T).GetGenericArguments().Single()) : typeof(T);
        var pcrHash = pcrType.GetProperty("PcrHash", BindingFlags.Public | BindingFlags.Static);
        if (pcrHash == null)
        {
            throw new IncidentException(IdentityFactory.FromCode("4CL1FMCX"));
        }
        // The property is static, so the principal passed here has no effect on the value read.
        var rhObject = pcrHash.GetValue(principal);
        if (rhObject == null)
        {
            throw new IncidentException(IdentityFactory.FromCode("Q6F28SRL"));
        }
        var writeHashObject = rhObject;
        Collection<IWrite> writes = new Collection<IWrite>();
        if(twoSteps)
        {
            // Elements are enumerated through the non-generic ICollection, so a type that is only
            // IEnumerable fails with an incident here.
            var collection = (object?)principal as ICollection;
            if (null == collection)
            {
                throw new IncidentException(IdentityFactory.FromCode("EV78W5I0"));    
            }
            foreach (var pr in collection)
            {
                // Each element is serialised with the element type passed explicitly and without
                // compression, and all operations share the same hash.
                writes.Add(new WriteOperation((int)writeHashObject, bgP.Serial.Serialize(pr, pcrType, Compress.None), 0, "IDENTITY"));
            }
        }
        else
        {
            writes.Add(new WriteOperation((int)writeHashObject, bgP.Serial.Serialize(principal, Compress.None), 0, "IDENTITY"));
        }
        // All operations travel in one WriteBatch with an empty delete list and a durable
        // revision, so one record and many records both produce a single controller call.
        return this.bgP.CollectStatistics(new WriteBatch(writes, new Collection<IDelete>(), new ContinuumRevision("", Acidity.Durable, 0, "IDENTITY"), 0, "IDENTITY"), cancellationToken);
    }
    public byte[] Invoke(BelteRia.Bind.Interfaces.IInvokeApi invokeApi, System.Threading.CancellationToken cancellationToken)
    {
        if (bgP == null)
        {
            var id8 = IdentityFactory.FromCode("E0RDOUYP");
            string[] args = new string[1];
            args[0] = "BelteRia HCD Version '0.1.0.0' no longer active or verification service unavailable";
            throw new IncidentException(id8, args);
        }
        // Returns the controller's raw byte result unchanged; decoding is left to the caller.
        return bgP.InvokeToBytes(invokeApi, cancellationToken);
    }
    // <summary>
    // Indicates whether this hyper node is active-mode enabled
    // </summary>
    public static bool Active => RealmClient.CheckVersionAsync("0.1.0.0").Result;
}
