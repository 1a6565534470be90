/*
 * Declares the Ledger namespace's shared contracts. These are a schema-described entity with
 * column groups and an optional parent, and a registry that registers and exports elements by
 * ShortId. A host creates writers and runs the revision, continuum, sync, contract, push, pull and
 * deposit calls. Alongside them are serial and binary-read helpers, range descriptors, global
 * limits and two byte-backed enums. Nothing here carries behaviour: every result comes from an
 * implementation, so these signatures are the whole agreement between callers and implementers.
 * Nullable annotations are enabled, so only members marked with ? may hold null.
 */
#nullable enable
using BelteRia.Acid.Interfaces;
using BelteRia.Identity;
using Ledger;
using BelteRia.Interfaces;
using BelteRia.Reference;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using BelteRia.Data;
using System.Globalization;
namespace Ledger
{
/// <summary>
/// Attributes is both settable and extendable through AddAttribute, so callers can either replace
/// the whole collection or append one column at a time.
/// </summary>
public interface IModelEntity
{
 string Schema{get;set;}
 string SchemaFormal{get;set;}
 string Origin{get;set;}
 string Formal{get;set;}
 string Title{get;set;}
 /// <summary>
 /// Dictionary is the only nullable string on the entity; every other string member is declared
 /// non-null under the enabled nullable context.
 /// </summary>
 string? Dictionary{get;set;}
 string Ns{get;set;}
 bool Include{get;set;}
 bool Partial{get;set;}
 BelteRia.Reference.Affiliate Affiliate{get;set;}
 System.Collections.Generic.IEnumerable<ITagPair> ElementTags{get;set;}
 System.Collections.ObjectModel.Collection<IColumnDefinition> Attributes{get;set;}
 System.Collections.Generic.IEnumerable<IAssociationRecord> Associates{get;set;}
 /// <summary>
 /// ReadHash and LinearId8 have getters only, so callers cannot assign them. The implementation
 /// supplies both, and IRangeDescriptor declares the same pair.
 /// </summary>
 int ReadHash{get;}
 string LinearId8{get;}
 System.Collections.ObjectModel.Collection<IColumnDefinition> Primary{get;set;}
 System.Collections.ObjectModel.Collection<IColumnDefinition> Immutable{get;set;}
 System.Collections.ObjectModel.Collection<IColumnDefinition> Mutable{get;set;}
 /// <summary>
 /// Hierarchy refers to another IModelEntity or to null, so entities can form a chain, and any walk
 /// along it ends at null.
 /// </summary>
 IModelEntity? Hierarchy{get;set;}
 int OriginOrdinal{get;set;}
void AddAttribute(IColumnDefinition attribute);
bool HasContent();
string GetKey();
string GetFormalKey();
Stage GetPrimaryGroup();
Stage GetMutableGroup();
string GetDisplayName();
string GetPath();
string GetSignature();
}
public interface IElementRegistry
{
/// <summary>
/// Register is overloaded three ways. With a namespace, subject and ordinal it returns a ShortId.
/// With a column definition it returns an IOrdinalEntry. With a whole entity it returns nothing and
/// accepts a cancellation token.
/// </summary>
IResourceSource FindRelation(BelteRia.Identity.ShortId sourceId,BelteRia.Identity.ShortId targetId);
void Clear();
BelteRia.Identity.ShortId Register(BelteRia.Identity.ShortId programId,BelteRia.Identity.ShortId elementId,string @namespace,BelteRia.Identity.ShortId subjectId,int ordinal);
/// <summary>
/// Content has two overloads. This one takes ShortId-keyed strings plus a case-sensitivity flag.
/// The other takes int-keyed strings under an int originKey and has no such flag.
/// </summary>
void Content(BelteRia.Identity.ShortId subjectId,System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<BelteRia.Identity.ShortId,string>> combo,bool caseSensitive,BelteRia.Reference.OperationType operation);
/// <summary>
/// The codec is passed in by the caller, so the byte layout depends on which IBinaryCodec is
/// supplied, for example the one exposed by ISerialProvider.Serial.
/// </summary>
byte[] ExportBytes(IBinaryCodec codec,BelteRia.Identity.ShortId programId,BelteRia.Identity.ShortId elementId);
IOrdinalEntry Register(BelteRia.Identity.ShortId programId,BelteRia.Identity.ShortId elementId,IColumnDefinition attribute);
void Register(BelteRia.Identity.ShortId programId,BelteRia.Identity.ShortId elementId,IModelEntity entity,System.Threading.CancellationToken cancel);
void Discover(IRecordEnvelope model,bool meta,System.Threading.CancellationToken cancel);
void Content(int originKey,System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<int,string>> keyPairs,BelteRia.Reference.OperationType operation);
}
/// <summary>
/// Internal, so visible only inside this assembly, as is IFloatReader. Both readers take a buffer
/// and an offset and return the value plus an out int, which C# requires to be assigned on every
/// normal return.
/// </summary>
internal interface ITimestampReader
{
System.DateTime ReadTimestamp(byte[] buffer,int offset,out int read);
}
public interface ISerialProvider
{
 IBinaryCodec Serial{get;}
/// <summary>
/// Generic over the value type; compression, size, a sensitivity flag, a name and a label travel
/// together with the cancellation token.
/// </summary>
IRecordBinary EncodeValue<T>(T value,BelteRia.Reference.Compress compress,int size,bool sensitive,string name,string label,System.Threading.CancellationToken cancellation);
}
/// <summary>
/// Seven public static mutable fields shared across the whole process. Until something assigns them
/// they hold 0, and any code can overwrite them, so readers see whatever was written last.
/// </summary>
public static class ProcessingLimits
{
public static int Limit1;
public static int Limit2;
public static int Limit3;
public static int Limit4;
public static int Limit5;
public static int Limit6;
public static int Limit7;
}
public interface IRangeDescriptor
{
 int RangeKey{get;set;}
 string Formal{get;set;}
 string Friendly{get;set;}
 string? Dictionary{get;set;}
 int ReadHash{get;}
 string LinearId8{get;}
}
/// <summary>
/// Most API operations come as a pair of overloads, with the second adding a forwarded flag just
/// before the cancellation token.
/// </summary>
public interface IWriterHost
{
 IRelayService SchemaCache{get;}
long Writers();
 IArchiveService? TransactDepositor{get;set;}
 /// <summary>
 /// IncidentDepositor is set-only, so a depositor can be handed in but never read back.
 /// TransactDepositor, by contrast, is readable and may be null.
 /// </summary>
 IArchiveService IncidentDepositor{set;}
/// <summary>
/// sensitiveMeta and sensitiveContent default to false and data defaults to null, so a call can
/// pass only the appliance, culture and mounting.
/// </summary>
IDependencyNode CreateDiscoWriter(BelteRia.Identity.ShortId applianceId,System.Globalization.CultureInfo culture,ArityKind mounting,bool sensitiveMeta=false,bool sensitiveContent=false,IResourceSource? data=null);
IDependencyNode CreateWriter(IDeployable stage,IResourceSource? data=null);
IDependencyNode CreateAppendWriter(long applianceKey);
ITrackedSet GetStatus();
ITransactionRecord GetLatestRevision(BelteRia.Identity.ShortId programId);
ITransactionRecord Revision(BelteRia.Identity.ShortId revisionId,BelteRia.Reference.Acidity acidity,System.DateTime effective,long transactionKey);
BelteRia.Acid.Interfaces.IContinuum BeginContinuum(BelteRia.Identity.ShortId programId,BelteRia.Reference.Acidity acidity);
void Allocate(IDependencyNode writer);
void CacheContracts(BelteRia.Identity.ShortId applianceId);
IContractBinding FindContract(BelteRia.Identity.ShortId contractId);
IQueryPlanner Find(long applianceKey);
System.Collections.Generic.IEnumerable<IQueryPlanner> EnumerateAppliances();
BelteRia.Acid.Interfaces.IContinuum StartApi(BelteRia.Acid.Interfaces.IBeginApi beginApi,System.Threading.CancellationToken cancellation);
BelteRia.Acid.Interfaces.IContinuum StartApi(BelteRia.Acid.Interfaces.IBeginApi beginApi,bool forwarded,System.Threading.CancellationToken cancellation);
BelteRia.Acid.Interfaces.IContinuum ConnectApi(ITransitionHolder transitionApi,System.Threading.CancellationToken cancellation);
BelteRia.Acid.Interfaces.IContinuum ConnectApi(ITransitionHolder transitionApi,bool forwarded,System.Threading.CancellationToken cancellation);
ITransactionRecord BeginTrack(IRevisionRef trackedApi,System.Threading.CancellationToken cancellation);
ITransactionRecord BeginTrack(IRevisionRef trackedApi,bool forwarded,System.Threading.CancellationToken cancellation);
ITransactionDefinition AttachContinuumApi(BelteRia.Acid.Interfaces.IContinuumApi continuumApi,System.Threading.CancellationToken cancellation);
ITransactionDefinition AttachContinuumApi(BelteRia.Acid.Interfaces.IContinuumApi continuumApi,bool forwarded,System.Threading.CancellationToken cancellation);
BelteRia.Acid.Interfaces.IContinuum ResumeApi(ITransitionHolder transitionApi,System.Threading.CancellationToken cancellation);
BelteRia.Acid.Interfaces.IContinuum ResumeApi(ITransitionHolder transitionApi,bool forwarded,System.Threading.CancellationToken cancellation);
BelteRia.Acid.Interfaces.IContinuum SuspendApi(ITransitionHolder transitionApi,System.Threading.CancellationToken cancellation);
BelteRia.Acid.Interfaces.IContinuum SuspendApi(ITransitionHolder transitionApi,bool forwarded,System.Threading.CancellationToken cancellation);
ISyncKeyed SyncApi(long syncKey,long programKey);
ISyncSession2 Synchronize(ISyncKeyed syncApi,System.Threading.CancellationToken cancellation);
ISyncSession2 Synchronize(ISyncKeyed syncApi,bool forwarded,System.Threading.CancellationToken cancellation);
IContractBinding Contract(IContractBinding contractApi,System.Threading.CancellationToken cancellation);
IContractBinding Contract(IContractBinding contractApi,bool forwarded,System.Threading.CancellationToken cancellation);
IProgramKeyed Push(IProgramKeyed pushApi,System.Threading.CancellationToken cancellation);
IProgramKeyed Push(IProgramKeyed pushApi,bool forwarded,System.Threading.CancellationToken cancellation);
IKeyedRecord Pull(IKeyedRecord pullApi,System.Threading.CancellationToken cancellation);
IKeyedRecord Pull(IKeyedRecord pullApi,bool forwarded,System.Threading.CancellationToken cancellation);
void Prime(System.Collections.Generic.IEnumerable<IFileContent> compressors);
ITransitionHolder BuildSyncApi(BelteRia.Identity.ShortId programId,BelteRia.Acid.Interfaces.IContinuum continuum,System.Collections.Generic.IEnumerable<IProgramElement> elements,System.Collections.Generic.IEnumerable<Deposit> deposits,byte[] payload);
DepositHandle DepositApi(long programKey,long revisionKey,long transitionKey,System.Collections.Generic.IEnumerable<IEntrantRecord> contains);
IEntrantRecord Contain(long elementKey,byte[] entrant,BelteRia.Reference.Extension extension);
/// <summary>
/// Parity has a short form taking only programKey and a long form that adds track, syncKey, synced
/// and latency.
/// </summary>
ISyncSession Parity(long programKey);
ISyncSession Parity(long programKey,BelteRia.Reference.Track track,long syncKey,long synced,long latency);
}
/// <summary>
/// Backed by byte and numbered from 1, so default(ContentLevel) is 0 and matches no named member.
/// ExportFormat follows the same pattern.
/// </summary>
public enum ContentLevel : byte
{
Low=1,
Medium=2,
High=3
}
public enum ExportFormat : byte
{
Summary=1,
Detailed=2,
Full=3,
// The balance modes BalancedRpcClient switches on: a fixed channel, round robin, random.
Fo=Summary,
Ro=Detailed,
Rn=Full,
// The mode a registry bundle is read with when none is named: the fixed channel.
Default=Fo
}
internal interface IFloatReader
{
float ReadSingle(byte[] buffer,int offset,out int read);
}
public interface IFragmentSource
{
 /// <summary>
 /// Fragment is a single program element, while Instructions is a mutable List of record headers,
 /// so any holder of the reference can add or remove entries.
 /// </summary>
 IProgramElement Fragment{get;}
 System.Collections.Generic.List<IRecordHeader> Instructions{get;}
}
}
