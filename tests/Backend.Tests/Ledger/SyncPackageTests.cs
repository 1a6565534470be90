using System;
using System.Threading;
using BelteRia.Identity;
using BelteRia.Reference;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class SyncPackageTests
{
    [Fact]
    public void A_package_without_folder_or_service_refuses_to_pull_push_or_zip_another_program()
    {
        var package = new SyncPackage(new ShortId("PROGRAM1").Key);
        var push = new ZipKeyRecord(package.ProgramKey, new RevisionRecord(1, 2, null, new byte[] { 1 }));

        Assert.Throws<IncidentException>(() => package.Push(push, CancellationToken.None));
        Assert.Throws<IncidentException>(() => package.Pull(new ZipKeyList(package.ProgramKey, Array.Empty<ZipKey>()), CancellationToken.None));
        Assert.Throws<IncidentException>(() => package.Zip(package.ProgramKey + 1, 1, 2, Array.Empty<IEntrantRecord>()));
    }

    [Fact]
    public void Packages_order_by_program_key_and_compare_only_with_archive_services()
    {
        var low = new SyncPackage(new ShortId("PROGRAM1").Key);
        var high = new SyncPackage(new ShortId("PROGRAM2").Key);

        Assert.True(low.CompareTo(high) < 0);
        Assert.True(high.CompareTo((object)low) > 0);
        Assert.Throws<ArgumentException>(() => low.CompareTo("not a package"));
    }

    [Fact]
    public void A_service_package_sends_a_push_to_its_service_and_refuses_a_forwarded_one()
    {
        var answer = new ZipKeyRecord(5, new RevisionRecord(1, 2, null, Array.Empty<byte>()));
        var service = new Service(answer);
        var package = new SyncPackage(service, new ShortId("PROGRAM1"), Track.Admin, true);
        var push = new ZipKeyRecord(package.ProgramKey, new RevisionRecord(1, 2, null, new byte[] { 1 }));

        Assert.Throws<IncidentException>(() => package.Push(push, true, CancellationToken.None));
        Assert.Null(service.Sent);

        Assert.Same(answer, package.Push(push, CancellationToken.None));
        Assert.Same(push, service.Sent);
        Assert.Equal((int)Methods.POST, service.Code);
    }

    private sealed class Service(object answer) : ISerialProvider, IBinaryCodec
    {
        public object? Sent { get; private set; }

        public int Code { get; private set; }

        public IBinaryCodec Serial => this;

        public IRecordBinary EncodeValue<T>(T value, Compress compress, int size, bool sensitive, string name, string label, CancellationToken cancellation)
        {
            Sent = value;
            Code = size;
            return new SchemaRequest(0, Array.Empty<byte>());
        }

        public byte[] Serialize<T>(T value, Compress compress) => throw new NotSupportedException();
        public byte[] Serialize(object value, Type type, Compress compress) => throw new NotSupportedException();

        public T Deserialize<T>(byte[] binary, Compress compress) => (T)answer;

        public ITypeRegistry Instances => throw new NotSupportedException();
    }
}
