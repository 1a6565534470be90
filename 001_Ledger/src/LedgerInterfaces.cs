/*
 * Declares the Ledger namespace's shared contracts as two enums and a set of interfaces with no
 * implementation, so all behaviour lives in the implementing types. Many record contracts, such as
 * hashed, profile binding, entrant, column spec, archive entry, revision reference, tagged value
 * and sync-keyed, repeat the same read-only ReadHash and LinearId8 pair next to their settable
 * data. The ledger hands out sync sessions, while the cluster client and archive service both pull
 * and push IKeyedRecord and IProgramKeyed values, mostly under a CancellationToken.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Threading;
using BelteRia.Identity;
using BelteRia.Bind.Interfaces;
using BelteRia.Reference;
using BelteRia.Registry.Interfaces;
namespace Ledger;
/// <summary>
/// Each stage has an explicit value, so reordering or adding members leaves the numbers already
/// stored or compared unchanged.
/// </summary>
public enum Stage{Initial=0,Pending=1,Active=2,Closed=3,Archived=4}
public interface IHashedRecord{
int ReadHash{get;}
string LinearId8{get;}
}
/// <summary>
/// As flags on a byte, First and Second combine, so First|Second is 3 and None is 0.
/// </summary>
[Flags]
internal enum Options:byte{None=0,First=1,Second=2}
public interface IFieldDescriptor{
ShortId Id{get;}
int Ordinal{get;}
Primitive Primitive{get;}
string DataType{get;}
string Name{get;}
bool Unique{get;}
bool Reference{get;}
bool Required{get;}
OrphanKind Relativity{get;}
ITypeMetadata? FieldCache{get;}
IReferenceInfo? Associate{get;}
Collective Collective{get;}
}
/// <summary>
/// Being internal, only this assembly can use it; Primary and Proximity are its only settable
/// properties, and the three ICollection members let callers add or remove items directly.
/// </summary>
internal interface IExtractorNode:CursorBase{
string Namespace{get;}
string Formal{get;}
int Ordinal{get;}
string ProgramId{get;}
IElement Element{get;}
IEnumerable<IFieldDescriptor2> Children{get;}
IContractNode? Primary{get;set;}
IQueryPlanner Appliance{get;}
ICollection<InwardLink> Inwards{get;}
ICollection<IFieldDescriptor3> Outwards{get;}
ICollection<CursorBase> Extractors{get;}
PriorityLevel Proximity{get;set;}
void Attach(IFieldDescriptor2 field);
IFieldDescriptor2 ItemAt(int index);
/// <summary>
/// Binds the node, and its extractors, to a record cursor, as Feed does.
/// </summary>
void Bind<T>(T cursor = default);
}
public interface IProfileBinding{
IProfile Profile{get;set;}
Compress Compress{get;set;}
int ReadHash{get;}
string LinearId8{get;}
}
/// <summary>
/// Unlike the record contracts, every member is read-only and there is no ReadHash or LinearId8.
/// </summary>
public interface IOperationRecord{
OperationType OperationType{get;}
long RevisionKey{get;}
byte[] WriteHash{get;}
}
public interface IEntrantRecord{
long DiscriminatorKey{get;set;}
byte[] Entrant{get;set;}
short Ordinal{get;set;}
Extension Extension{get;set;}
int ReadHash{get;}
string LinearId8{get;}
}
/// <summary>
/// Entries is read-only to callers, so the list changes only through Add or Find; Track returns a
/// nullable record while Find returns a non-nullable session.
/// </summary>
public interface ILedger{
IReadOnlyList<ISyncSession2> Entries{get;}
void Add(ITransactionDefinition transaction,Deposit deposit);
ITransactionRecord? Track(long programKey);
ISyncSession2 Find(long programKey,bool insert);
}
public interface IGraphProvider{
IGraph GetGraph();
}
public interface IColumnSpec{
Cardinality Cardinality{get;set;}
Fusion Fusion{get;set;}
Interpret Interpret{get;set;}
Restriction Restriction{get;set;}
string? Format{get;set;}
int ReadHash{get;}
string LinearId8{get;}
}
/// <summary>
/// Lock and Unlock are separate calls with no disposable scope, so a caller must pair them itself
/// on every path, including exceptions.
/// </summary>
public interface ISyncSession{
long ProgramKey{get;}
Track Track{get;}
long SyncKey{get;set;}
long Synced{get;set;}
long Latency{get;}
void Lock();
void Unlock();
}
public interface IRoute{
string From{get;}
string To{get;}
}
/// <summary>
/// Of the three RegisterAsset overloads, only the first takes a name and explicit partitions; the
/// other two take an ISerialProvider and a replace flag.
/// </summary>
public interface IClusterClient{
void RegisterAsset(IBinaryCodec codec,ShortId assetId,ShortId ownerId,string name,Track track,IEnumerable<IPartitionInfo> partitions);
void RegisterAsset(IBinaryCodec codec,ShortId assetId,ShortId ownerId,ISerialProvider provider,Track track,bool replace);
void RegisterAsset(ISerialProvider provider,IIncidentService incidents,ShortId assetId,Track track,bool replace);
bool Contains(ShortId id);
void Advance(long first,long second);
void Remove(string name);
/// <summary>
/// With the try pattern the allocation is nullable, so callers check the bool result first.
/// </summary>
bool TryGet(ShortId id,out IApplianceAllocation? allocation);
ShortId ApparatusId{get;}
string Realm{get;}
ShortId RealmId{get;}
IBinaryCodec Serial{get;}
IWriterHost Transactor{get;}
bool Booted{get;}
void Start(object? state,CancellationToken cancellationToken);
void Boot(IBootStrap bootStrap,ShortId id,CancellationToken cancellationToken);
void Configure(IProfile profile,ShortId id,CancellationToken cancellationToken);
IGraph Read(int depth,IEnumerable<IWhere> where,int skip,int take,Consistency consistency,DateTime asOf,CancellationToken cancellationToken);
IGraph Read(IReadApi readApi,CancellationToken cancellationToken);
IStatistics Write(IWriteApi writeApi,CancellationToken cancellationToken);
IRecordBinary Invoke(IInvokeApi invokeApi,ShortId id,CancellationToken cancellationToken);
byte[] RouteRequest(IInvokeApi invokeApi,out int length,ShortId id,CancellationToken cancellationToken);
IProgramKeyed Forward(IProgramKeyed pushApi,CancellationToken cancellationToken);
IKeyedRecord Pull(IKeyedRecord pullApi,CancellationToken cancellationToken);
IContractBinding Fetch(ShortId id,CancellationToken cancellationToken);
IRecordBinary Compile(IncidentException incident,Compress compress,CancellationToken cancellationToken);
}
public interface IArchiveEntry{string EntityId{get;set;}
string Path{get;set;}
string Archive{get;set;}
byte Modulus{get;set;}
int ReadHash{get;}
string LinearId8{get;}
}
public interface IRevisionRef{string ProgramId{get;set;}
string RevisionId{get;set;}
int ReadHash{get;}
string LinearId8{get;}
}
public interface ITaggedValue{string Tag{get;set;}
string Value{get;set;}
int ReadHash{get;}
string LinearId8{get;}
}
public interface ISyncKeyed{long SyncKey{get;set;}
long ProgramKey{get;set;}
int ReadHash{get;}
string LinearId8{get;}
}
/// <summary>
/// Pull and Push each have an overload with a forwarded flag and one without it.
/// </summary>
public interface IArchiveService{
long ProgramKey{get;}
ShortId ConfigurationId{get;}
string WritePath{get;}
Track Track{get;}
IEnumerable<IFileContent> UnZip(ZipKey zipKey);
IProgramKeyed Zip(long programKey,long revisionKey,long transitionKey,IEnumerable<IEntrantRecord> contains);
IKeyedRecord Pull(IKeyedRecord pullApi,CancellationToken cancellationToken);
IKeyedRecord Pull(IKeyedRecord pullApi,bool forwarded,CancellationToken cancellationToken);
IProgramKeyed Push(IProgramKeyed pushApi,CancellationToken cancellationToken);
IProgramKeyed Push(IProgramKeyed pushApi,bool forwarded,CancellationToken cancellationToken);
}
/// <summary>
/// Because Depth is a byte, it ranges from 0 to 255; Dense holds nodes of the same type, so the
/// tree is recursive.
/// </summary>
public interface ITreeNode{
byte Depth{get;}
char Letter{get;}
long Count{get;}
ICollection<ITreeNode> Dense{get;}
}
/// <summary>
/// A ushort Port spans exactly 0 to 65535, and a null Certificate means the endpoint carries none.
/// </summary>
public interface IEndpoint{
string Uri{get;}
ushort Port{get;}
string? Certificate{get;}
}
