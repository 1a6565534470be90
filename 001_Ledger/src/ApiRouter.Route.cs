/*
 * Decodes a request's action code and payload, sends them to one handler per action, and returns
 * that handler's encoded reply while reporting a status through an out parameter. The handlers
 * share one shape: deserialize the payload with the request's Compress setting, raise an
 * IncidentException when the result is null, do their work, then serialize the reply with that
 * same Compress setting. ExecutePing is the static counterpart for pinging another node: it builds
 * a resource bundle with one connection from the ping payload, resolves a record through it and
 * forwards the ping. An action code that matches no branch ends in an IncidentException that
 * carries the code as text.
 */
#nullable enable

using System;
using System.Collections.ObjectModel;
using System.Threading;
using BelteRia.Acid.Interfaces;
using BelteRia.Bind;
using BelteRia.Bind.Interfaces;
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger{
  public sealed partial class ApiRouter: IClusterClient {
    /// <summary>
    /// Reads the compression setting and the action code from the request once, then tests the
    /// action against a chain of embedded constants, and the first match picks both the handler and
    /// the status. Every handler with a bool parameter gets InvokeApiForwarded's value for the request
    /// as its isMappedTrail flag.
    /// </summary>
    public byte[] RouteRequest(IInvokeApi request, out int status, ShortId apiKey, CancellationToken cancellationToken){
      // The same Compress value decodes the request payload and encodes the reply, so the reply
      // uses the request's compression.
      Compress compress=InvokeApiCompress.Invoke(request);
      byte[] buffer;
      int action=InvokeApiPmr.Invoke(request);
      // Branches are tested in order, so if two embedded constants were equal, only the earlier
      // branch could run.
      if(action==EmbeddedData.ReadInt32(14036)){
        buffer=ProcessIdentity(InvokeApiBinary.Invoke(request), compress, InvokeApiForwarded.Invoke(request), cancellationToken);
        status=ContractReplyStatus.Call();
      }
      else if(action==EmbeddedData.ReadInt32(14040)){
        buffer=HandleRegistryDump(InvokeApiBinary.Invoke(request), compress, cancellationToken);
        status=RegistryDumpReplyStatus.Call();
      }
      else if(action==EmbeddedData.ReadInt32(14044)){
        buffer=TrackDeserialize(InvokeApiBinary.Invoke(request), compress, InvokeApiForwarded.Invoke(request), cancellationToken);
        status=RevisionApi.Status;
      }
      else if(action==EmbeddedData.ReadInt32(14048)){
        buffer=HandleCode(InvokeApiBinary.Invoke(request), compress, InvokeApiForwarded.Invoke(request), cancellationToken);
        status=CodePackageReplyStatus.Call();
      }
      else if(action==EmbeddedData.ReadInt32(14056)){
        buffer=ProcessContinuum(InvokeApiBinary.Invoke(request), compress, InvokeApiForwarded.Invoke(request), cancellationToken);
        status=ContinuumReplyStatus.Call();
      }
      else if(action==EmbeddedData.ReadInt32(14060)){
        buffer=ProcessRead(InvokeApiBinary.Invoke(request), compress, InvokeApiForwarded.Invoke(request), cancellationToken);
        status=RevisionApi.Status;
      }
      else if(action==EmbeddedData.ReadInt32(14064)){
        // Only this branch passes apiKey on, and no other handler receives the caller's key.
        buffer=BuildBundleBytes(InvokeApiBinary.Invoke(request), compress, apiKey, cancellationToken);
        status=ProfileReplyStatus.Call();
      }
      else if(action==EmbeddedData.ReadInt32(14068)){
        buffer=ProcessDelete(InvokeApiBinary.Invoke(request), compress, InvokeApiForwarded.Invoke(request), cancellationToken);
        status=SyncReplyStatus.Call();
      }
      else if(action==EmbeddedData.ReadInt32(14072)){
        buffer=ProcessUpdate(InvokeApiBinary.Invoke(request), compress, InvokeApiForwarded.Invoke(request), cancellationToken);
        status=PushReplyStatus.Call();
      }
      else if(action==EmbeddedData.ReadInt32(14084)){
        buffer=ProcessSnapshot(InvokeApiBinary.Invoke(request), compress, InvokeApiForwarded.Invoke(request), cancellationToken);
        status=PullReplyStatus.Call();
      }
      else if(action==EmbeddedData.ReadInt32(14088)){
        buffer=HandlePing(InvokeApiBinary.Invoke(request), compress);
        status=PingReplyStatus.Call();
      }
      else if(action==EmbeddedData.ReadInt32(14092)){
        // This branch, ProcessWrite and ProcessQuery all report the GraphReplyStatus status and take
        // no isMappedTrail flag.
        buffer=SerializeGraph(InvokeApiBinary.Invoke(request), compress, cancellationToken);
        status=GraphReplyStatus.Call();
      }
      else if(action==EmbeddedData.ReadInt32(14096)){
        buffer=ProcessWrite(InvokeApiBinary.Invoke(request), compress, cancellationToken);
        status=GraphReplyStatus.Call();
      }
      else if(action==EmbeddedData.ReadInt32(14100)){
        buffer=ProcessContinuumApi(InvokeApiBinary.Invoke(request), compress, InvokeApiForwarded.Invoke(request), cancellationToken);
        status=TransactionReplyStatus.Call();
      }
      else if(action==EmbeddedData.ReadInt32(14108)){
        buffer=ProcessRemove(InvokeApiBinary.Invoke(request), compress, InvokeApiForwarded.Invoke(request), cancellationToken);
        status=AcceptedReplyStatus.Call();
      }
      else if(action==EmbeddedData.ReadInt32(14112)){
        buffer=ProcessCommit(InvokeApiBinary.Invoke(request), compress, InvokeApiForwarded.Invoke(request), cancellationToken);
        status=AcceptedReplyStatus.Call();
      }
      else if(action==EmbeddedData.ReadInt32(14116)){
        buffer=ProcessQuery(InvokeApiBinary.Invoke(request), compress, cancellationToken);
        status=GraphReplyStatus.Call();
      }
      else if(action==EmbeddedData.ReadInt32(14120)){
        buffer=ProcessTransaction(InvokeApiBinary.Invoke(request), compress, InvokeApiForwarded.Invoke(request), cancellationToken);
        status=TrackedRevisionReplyStatus.Call();
      }
      else if(action==EmbeddedData.ReadInt32(14124)){
        buffer=HandleBegin(InvokeApiBinary.Invoke(request), compress, InvokeApiForwarded.Invoke(request), cancellationToken);
        status=ContinuumReplyStatus.Call();
      }
      else{
        // Any unmatched action lands here. The action is turned into text and stored in a
        // parameter array whose size and slot come from embedded data, so the incident reports
        // which code was not recognised.
        ShortId identifier=IdentityFactory.Parse("M70V5G9G");
        string[] parameters=new string[EmbeddedData.ReadInt32(14128)];
        parameters[EmbeddedData.ReadInt32(14132)]=InvokeApiPmr.Invoke(request).ToString();
        throw new IncidentException(identifier, parameters);
      }
      return buffer;
    }

    /// <summary>
    /// Is static and works only from the codec, resolver and request passed in. It decodes the
    /// ping, wraps a single connection into a bundle, resolves a record from the bundle, and lets
    /// ForwardingHelper.Send deliver the payload and return the remote Pong, which may be null.
    /// </summary>
    public static IPong? ExecutePing(
      IBinaryCodec codec,
      IRecordResolver resolver,
      IInvokeApi request,
      CancellationToken cancellationToken){
      // A null result means the bytes gave no PingApi, and the call stops before anything is sent.
      PingApi? pingInstance=codec.Deserialize<PingApi>(InvokeApiBinary.Invoke(request), InvokeApiCompress.Invoke(request));
      if(pingInstance is null){
        throw new IncidentException(IdentityFactory.Parse("5OG5VFWA"), Array.Empty<string>());
      }
      PingApi payload=pingInstance;
      string registry="REGISTRY";
      int format=EmbeddedData.ReadInt32(14136);
      // The array length and the slot that is filled both come from embedded data. The one
      // ConnectionSettings takes two values from the payload and null as its third argument.
      ConnectionSettings[] connections=ConnectionSettingsArrayFactory.Create(EmbeddedData.ReadInt32(14140));
      connections[EmbeddedData.ReadInt32(14144)]=new ConnectionSettings(PingApiUri.Invoke(payload), PingApiPort.Invoke(payload), null, EmbeddedData.ReadInt32(14148), "IDENTITY");
      // The format integer is narrowed to a byte before the cast to ExportFormat, so only its low
      // eight bits reach the enum.
      ResourceBundle bundle=new ResourceBundle(registry, (ExportFormat)(byte)format, connections, EmbeddedData.ReadInt32(14152), "IDENTITY");
      // The bundle is cast to IAccountRecord for the resolver. The boolean argument is true
      // whenever its embedded value is nonzero.
      return ForwardingHelper.Forward<PingApi, Pong>(resolver.ResolveRecord(codec, (IAccountRecord)bundle), payload,
        EmbeddedData.ReadInt32(14156), EmbeddedData.ReadInt32(14160)!=0, null, null, InvokeApiCompress.Invoke(request), cancellationToken);
    }

    /// <summary>
    /// Answers with a Pong stamped with the current UTC ticks. When PingApiPcr gives 0 for the
    /// payload, or the program it points to cannot be found, its id does not parse, or Contains
    /// rejects it, the first Pong with its fixed track is returned. Otherwise the Pong is rebuilt
    /// with the track taken from that program's archive service.
    /// </summary>
    private byte[] HandlePing(
      byte[] bytes,
      Compress compress){
      PingApi? pingInstance=ClusterClientSerial.Call(this).Deserialize<PingApi>(bytes, compress);
      if(pingInstance is null){
        throw new IncidentException(IdentityFactory.Parse("0G0I9F2H"), Array.Empty<string>());
      }
      PingApi payload=pingInstance;
      Pong pong=PongFactory.Call(ClusterClientRealm.Call(this), IdFormatter.Parse(ClusterClientRealmId.Call(this)), DateTime.UtcNow.Ticks,
        (Track)EmbeddedData.ReadInt32(14164), EmbeddedData.ReadInt32(14168), "IDENTITY");
      if(PingApiPcr.Invoke(payload)==0){
        return ClusterClientSerial.Call(this).Serialize<Pong>(pong, compress);
      }
      IProgramDescriptor? descriptor=BindingBaseFind.Invoke(BinaryCodecContracts.Invoke(ClusterClientSerial.Call(this)), PingApiPcr.Invoke(payload));
      // The order of the short-circuit tests matters: descriptor is checked for null before its id
      // is read, and Contains only sees an id that parsed. Each of these failures returns the
      // default Pong rather than raising an error.
      if(descriptor==null || !ShortId.TryParse(ProgramDescriptorProgramId.Invoke(descriptor), out ShortId programId) || !Contains(programId)){
        return ClusterClientSerial.Call(this).Serialize<Pong>(pong, compress);
      }
      IArchiveService archive=GetBin(programId.Key);
      // The Pong is built again rather than changed, so its timestamp is taken a second time,
      // after the archive lookup.
      pong=PongFactory.Call(ClusterClientRealm.Call(this), IdFormatter.Parse(ClusterClientRealmId.Call(this)), DateTime.UtcNow.Ticks,
        TrackConverter.Invoke(archive), EmbeddedData.ReadInt32(14172), "IDENTITY");
      return ClusterClientSerial.Call(this).Serialize<Pong>(pong, compress);
    }

    /// <summary>
    /// Turns every bootstrap and every profile in the decoded registry set into a write and commits
    /// them all through one Write call, with an empty delete list. Each item is serialized with a
    /// fixed compression from embedded data instead of the request's. The returned statistics are
    /// converted and encoded with the request's compression.
    /// </summary>
    private byte[] HandleRegistryDump(
      byte[] bytes,
      Compress compress,
      CancellationToken cancellationToken){
      RegistrySet? registryInstance=ClusterClientSerial.Call(this).Deserialize<RegistrySet>(bytes, compress);
      if(registryInstance == null){
        throw new IncidentException(IdentityFactory.Parse("0G0I9F2H"), Array.Empty<string>());
      }
      RegistrySet registry=registryInstance;
      // Bootstraps are added first, then profiles, each in the order the registry set yields them.
      // An empty set still produces a batch with no writes.
      var writes=new Collection<IWrite>();
      IStatistics statistics;
      foreach(BelteRia.Registry.Interfaces.IBootStrap bootstrap in BootProfileSetBootStraps.Invoke(registry)){
        byte[] bootstrapBytes=ClusterClientSerial.Call(this).Serialize<BootstrapConfig>(BootstrapConverter.Convert(bootstrap), (Compress)EmbeddedData.ReadInt32(14176));
        writes.Add((IWrite)new WriteOperation(BootStrapProgramCode.Call(), bootstrapBytes, EmbeddedData.ReadInt32(14180), "IDENTITY"));
      }
      foreach(BelteRia.Registry.Interfaces.IProfile profile in BootProfileSetProfiles.Invoke(registry)){
        byte[] profileBytes=ClusterClientSerial.Call(this).Serialize<StoredProfile>(ProfileConverter.Convert(profile), (Compress)EmbeddedData.ReadInt32(14184));
        writes.Add((IWrite)new WriteOperation(ProfileProgramCode.Call(), profileBytes, EmbeddedData.ReadInt32(14188), "IDENTITY"));
      }
      // One Write call sends the bootstraps and the profiles together in one batch instead of
      // calling once per item.
      statistics=Write(new WriteBatch(writes, new Collection<IDelete>(),
        new ContinuumRevision("", (Acidity)EmbeddedData.ReadInt32(14192), EmbeddedData.ReadInt32(14196), "IDENTITY"),
        EmbeddedData.ReadInt32(14200), "IDENTITY"), cancellationToken);
      return ClusterClientSerial.Call(this).Serialize<StatisticsGroup>(StatisticsConverter.Convert(statistics), compress);
    }

    /// <summary>
    /// Parses the payload's program id as a ShortId, and text that does not parse raises an
    /// incident carrying that text. The parsed id is wrapped in a CodeBundle, Resolve picks a
    /// binder for it, and Bind receives the whole payload, the isMappedTrail flag and the token.
    /// </summary>
    private byte[] HandleCode(
      byte[] bytes,
      Compress compress,
      bool isMappedTrail,
      CancellationToken cancellationToken){
      CodeApi? codeInstance=ClusterClientSerial.Call(this).Deserialize<CodeApi>(bytes, compress);
      if(codeInstance is null){
        throw new IncidentException(IdentityFactory.Parse("0G0I9F2H"), Array.Empty<string>());
      }
      CodeApi payload=codeInstance;
      if(!ShortId.TryParse(CodeIdAccessor.Invoke(payload), out ShortId programId)){
        ShortId identifier=IdentityFactory.Parse("IY3G3BN2");
        string[] parameters=new string[EmbeddedData.ReadInt32(14204)];
        parameters[EmbeddedData.ReadInt32(14208)]=CodeIdAccessor.Invoke(payload);
        throw new IncidentException(identifier, parameters);
      }
      ICode code=GetSpread((IProgramBinder)new CodeBundle(programId)).Bind(payload, isMappedTrail, cancellationToken);
      return ClusterClientSerial.Call(this).Serialize<Code>(CodeConverter.Convert(code), compress);
    }

    /// <summary>
    /// Resolves the handle's program and builds a keyed object from it plus four values of the
    /// handle. It passes that object through Forward and copies the address and three program-state
    /// values into a ProgramRecord2, which is returned as the Deposit.
    /// </summary>
    private Deposit BuildRequest(
      DepositHandle handle,
      CancellationToken cancellationToken){
      IProgramKeyed keyed=ArchiveServiceZip.Invoke(GetBin(DepositHandleProgramKey.Invoke(handle)), DepositHandleProgramKey.Invoke(handle),
        DepositHandleRevisionKey.Invoke(handle), DepositHandleTransitionKey.Invoke(handle), DepositHandleEncoded.Invoke(handle));
      // All later fields are read from what Forward returns, so the record reflects the forwarded
      // state and not the object that was built.
      keyed=Forward(keyed, cancellationToken);
      return new ProgramRecord2(ProgramKeyedProgramKey.Invoke(keyed),
        ZipKeyRevisionKey.Invoke(KeyedContentZipKey.Invoke(keyed)),
        ZipKeyTransitionKey.Invoke(KeyedContentZipKey.Invoke(keyed)),
        ZipKeyZip.Invoke(KeyedContentZipKey.Invoke(keyed)),
        EmbeddedData.ReadInt32(14212), "IDENTITY");
    }

    /// <summary>
    /// Opens a transaction through ClusterClientTransactor, passing the decoded request as IBeginApi along
    /// with the isMappedTrail flag. It returns the resulting continuum converted to a
    /// ContinuumRevision and encoded with the request's compression.
    /// </summary>
    private byte[] HandleBegin(
      byte[] bytes,
      Compress compress,
      bool isMappedTrail,
      CancellationToken cancellationToken){
      BeginRequest? beginInstance=ClusterClientSerial.Call(this).Deserialize<BeginRequest>(bytes, compress);
      if(beginInstance == null){
        throw new IncidentException(IdentityFactory.Parse("5M3U3WAH"), Array.Empty<string>());
      }
      BeginRequest payload=beginInstance;
      IContinuum continuum=ClusterClientTransactor.Call(this).StartApi((IBeginApi)payload, isMappedTrail, cancellationToken);
      return ClusterClientSerial.Call(this).Serialize<ContinuumRevision>(ContinuumConverter.Convert(continuum), compress);
    }
  }
}
