using System;
using System.Globalization;
using System.Threading;
using BelteRia.Identity;
using BelteRia.Reference;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class ApiPipelineHostTests
{
    static readonly CancellationToken None = CancellationToken.None;

    static ApiPipeline Host() => new ApiPipeline(null!, new IncidentService(null!));

    static void Refused(string code, Action call) => Assert.Equal(new ShortId(code), Assert.Throws<IncidentException>(call).TriggerId);

    [Fact]
    public void A_host_without_a_peer_serves_requests_itself_whatever_the_forwarded_flag()
    {
        var host = Host();
        var holder = new TransitionHolder(new Block(new ContinuumRevision("not an id", Acidity.Active), Array.Empty<IProgramElement>(), Array.Empty<Deposit>(), Array.Empty<byte>()));

        Refused("W4F03NM8", () => host.ConnectApi(holder, None));
        Refused("W4F03NM8", () => host.ConnectApi(holder, true, None));
        Refused("WKF9PT0B", () => host.BeginTrack(new ProgramStamp("bad", "bad"), true, None));
        Refused("R2F1L179", () => host.AttachContinuumApi(new RevisionApi("PROGRAM1"), None));
        Refused("TRDEMNV7", () => host.Contract(new ContractBundle("bad", Array.Empty<IProgramDescriptor>(), Track.Admin), true, None));
    }

    [Fact]
    public void A_host_with_a_peer_forwards_requests_and_refuses_forwarded_ones()
    {
        var host = Host();
        host.Client = new Peer(null!);

        Refused("UQD5TVQB", () => host.StartApi(null!, true, None));
        Refused("L7E5U0DQ", () => host.ConnectApi(null!, true, None));
        Refused("WT7NIU6M", () => host.BeginTrack(null!, true, None));
        Refused("TA3A862N", () => host.AttachContinuumApi(null!, true, None));
        Refused("3ZUYTGD9", () => host.ResumeApi(null!, true, None));
        Refused("X81D4MCJ", () => host.SuspendApi(null!, true, None));
        Refused("9ANHD68U", () => host.Synchronize(host.SyncApi(1, 2), true, None));
    }

    [Fact]
    public void Pushes_go_to_the_transact_depositor()
    {
        var host = Host();
        var answer = new ZipKeyRecord(5, new RevisionRecord(1, 2, null, Array.Empty<byte>()));
        var push = new ZipKeyRecord(new ShortId("PROGRAM1").Key, new RevisionRecord(1, 2, null, new byte[] { 1 }));
        Refused("B24CPOE9", () => host.Push(push, None));

        var peer = new Peer(answer);
        host.TransactDepositor = new SyncPackage(peer, new ShortId("PROGRAM1"), Track.Admin, true);

        Assert.Same(answer, host.Push(push, None));
        Assert.Same(push, peer.Sent);
        Assert.Throws<IncidentException>(() => host.Push(push, true, None));
    }

    [Fact]
    public void Disco_writers_register_their_appliance_for_lookup_and_append_writers()
    {
        var host = Host();
        var id = new ShortId("APPLIAN1");

        var writer = host.CreateDiscoWriter(id, CultureInfo.InvariantCulture, ArityKind.One, sensitiveMeta: true);
        host.Allocate(writer);

        var appliance = Assert.Single(host.EnumerateAppliances());
        Assert.Same(appliance, host.Find(id.Key));
        Assert.True(appliance.IsReadOnly());
        Assert.Equal(1, host.Writers());
        Assert.IsType<RevisionWriter>(host.CreateAppendWriter(id.Key));
        Assert.Throws<InvalidOperationException>(() => host.CreateAppendWriter(id.Key + 1));
    }

    sealed class Peer(object answer) : ISerialProvider, IBinaryCodec
    {
        public object? Sent { get; private set; }
        public IBinaryCodec Serial => this;
        public IRecordBinary EncodeValue<T>(T value, Compress compress, int size, bool sensitive, string name, string label, CancellationToken cancellation)
        {
            Sent = value;
            return new SchemaRequest(0, Array.Empty<byte>());
        }
        public byte[] Serialize<T>(T value, Compress compress) => throw new NotSupportedException();
        public byte[] Serialize(object value, Type type, Compress compress) => throw new NotSupportedException();
        public T Deserialize<T>(byte[] binary, Compress compress) => (T)answer;
        public ITypeRegistry Instances => throw new NotSupportedException();
    }
}
