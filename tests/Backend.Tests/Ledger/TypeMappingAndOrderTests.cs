using System;
using System.Collections.Generic;
using BelteRia.Identity;
using BelteRia.Reference;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class TypeMappingAndOrderTests
{
    [Fact]
    public void SqlTypeMapper_maps_type_names_case_insensitively_and_unknown_names_to_Unknown()
    {
        Assert.Equal(Primitive.String, SqlTypeMapper.MapSqlType("NVarChar"));
        Assert.Equal(Primitive.Binary, SqlTypeMapper.MapSqlType("timestamp"));
        Assert.Equal(Primitive.Unknown, SqlTypeMapper.MapSqlType("no-such-type"));
    }

    [Fact]
    public void PrimitiveChecks_accepts_sized_numbers_and_decimal_only()
    {
        Assert.True(PrimitiveChecks.IsNumericPrimitive(Primitive.I32));
        Assert.True(PrimitiveChecks.IsNumericPrimitive(Primitive.Decimal));
        Assert.False(PrimitiveChecks.IsNumericPrimitive(Primitive.String));
    }

    [Fact]
    public void SensitiveValue_upper_cases_its_subject_unless_sensitive()
    {
        Assert.Equal("ABC", new SensitiveValue("[abc]", "abc", false).AsCompare());
        Assert.Equal("abc", new SensitiveValue("[abc]", "abc", true).AsCompare());
    }

    [Fact]
    public void ProductResolver_checks_the_extent_against_the_requested_type_before_decoding()
    {
        var codec = new EchoCodec();
        Assert.Equal(7, new ProductResolver(codec, 1).Product<int>(new byte[] { 1 }, Compress.None));
        Assert.Throws<Exception>(() => new ProductResolver(codec, 1).Product<List<int>>(new byte[0], Compress.None));
        Assert.Throws<Exception>(() => new ProductResolver(codec, 3).Product<int>(new byte[0], Compress.None));
    }

    [Fact]
    public void SpreadKey_orders_by_the_configuration_id()
    {
        var low = new SpreadKey(new ShortId("AAAAAAA1"), new ShortId("ZZZZZZZ9"), new Uri("file:///a"), 2);
        var high = new SpreadKey(new ShortId("BBBBBBB1"), new ShortId("AAAAAAA1"), new Uri("file:///b"), 2);
        Assert.True(low.CompareTo(high) < 0);
        Assert.True(high.CompareTo((object)low) > 0);
        Assert.Throws<ArgumentException>(() => low.CompareTo("not a partition"));
    }

    [Fact]
    public void ProgramRevision_orders_by_program_then_by_revision_counter()
    {
        var program = new ShortId("PROGRAM1");
        var first = new ProgramRevision(program, new Revision("REVISIO1", Acidity.Active, DateTime.UtcNow, 3));
        var second = new ProgramRevision(program, new Revision("REVISIO2", Acidity.Active, DateTime.UtcNow, 5));
        var other = new ProgramRevision(new ShortId("PROGRAM0"), new Revision("REVISIO3", Acidity.Active, DateTime.UtcNow, 9));
        Assert.True(first.CompareTo(second) < 0);
        Assert.True(first.CompareTo(other) > 0);
    }

    [Fact]
    public void TypeRegistry2_finds_registered_types_and_their_enum_fields_by_pcr()
    {
        var registry = new TypeRegistry2();
        registry.RegisterAssembly<SampleRecord>();
        registry.RegisterAssembly<List<SampleRecord>>();
        Assert.Equal(typeof(SampleRecord), registry.Find(typeof(ISampleRecord).FullName, SampleRecord.PcrHash));
        Assert.Equal(typeof(SampleKind), registry.Find(SampleRecord.PcrHash, nameof(SampleRecord.Kind)));
        Assert.Null(registry.Find(typeof(ISampleRecord).FullName, SampleRecord.PcrHash + 1));
        Assert.Null(registry.Find("No.Such.Interface", SampleRecord.PcrHash));
    }

    [Fact]
    public void TargetChannel_orders_by_host_ignoring_case_then_port_then_certificate()
    {
        var channel = new TargetChannel(new ServerEndpoint("Node", 5000, null));
        Assert.Equal(0, channel.CompareTo(new ServerEndpoint("node", 5000, null)));
        Assert.True(channel.CompareTo(new ServerEndpoint("node", 5001, null)) < 0);
        Assert.True(channel.CompareTo(new ServerEndpoint("node", 5000, "cert")) < 0);
        Assert.True(channel.CompareTo((object)new TargetChannel(new ServerEndpoint("alpha", 1, null))) > 0);
        Assert.Throws<Exception>(() => channel.CompareTo("not a channel"));
    }

    private sealed class EchoCodec : IBinaryCodec
    {
        public byte[] Serialize<T>(T value, Compress compress) => throw new NotSupportedException();
        public byte[] Serialize(object value, Type type, Compress compress) => throw new NotSupportedException();

        public T Deserialize<T>(byte[] binary, Compress compress) => (T)(object)7;

        public ITypeRegistry Instances => throw new NotSupportedException();
    }

    public interface ISampleRecord
    {
        string LinearId8 { get; }
    }

    public enum SampleKind
    {
        First,
    }

    public sealed class SampleRecord : ISampleRecord
    {
        public static int PcrHash => 4711;

        public string LinearId8 => "IDENTITY";

        public SampleKind Kind { get; set; }
    }
}
