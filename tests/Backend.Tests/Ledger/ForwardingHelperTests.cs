using System;
using System.Collections.Generic;
using System.Threading;
using BelteRia.Reference;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class ForwardingHelperTests
{
    /// <summary>Answers every request with one fixed reply; the codec keeps values by a byte key.</summary>
    sealed class Provider(int pcr, object reply) : ISerialProvider, IBinaryCodec
    {
        readonly List<object?> values = new();
        public IBinaryCodec Serial => this;
        public byte[] Serialize<T>(T value, Compress compress) { values.Add(value); return new[] { (byte)(values.Count - 1) }; }
        public byte[] Serialize(object value, Type type, Compress compress) => throw new NotSupportedException();
        public T Deserialize<T>(byte[] binary, Compress compress) => (T)values[binary[0]]!;

        public ITypeRegistry Instances => throw new NotSupportedException();
        public IRecordBinary EncodeValue<T>(T value, Compress compress, int size, bool sensitive, string name, string label, CancellationToken cancellation)
            => new SchemaRequest(pcr, Serialize(reply, compress));
    }

    [Fact]
    public void Forward_returns_the_decoded_reply_and_raises_not_found_replies()
    {
        Assert.Equal("answer", new Provider(0, "answer").Forward<string, string>("question"));

        var error = Assert.Throws<Exception>(() => new Provider(StatusCode.NOTFOUND.Value, new PcrRecord("INCIDENT")).Forward<string, string>("question"));
        Assert.Equal("String - Forward IncidentId: INCIDENT", error.Message);
    }
}
