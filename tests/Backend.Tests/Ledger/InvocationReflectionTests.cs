using Google.Protobuf;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class InvocationReflectionTests
{
    [Fact]
    public void Descriptor_ties_the_invoke_messages_to_their_types()
    {
        var request = InvocationReflection.Descriptor.MessageTypes[0];
        var message = new DataMessage { Id = 7, Payload = ByteString.CopyFromUtf8("x"), Name = "t1" };
        Assert.Equal("InvokeRequest", request.Name);
        Assert.Equal(7, request.FindFieldByName("pmr").Accessor.GetValue(message));
        Assert.True(request.FindFieldByName("transactId").Accessor.HasValue(message));
        Assert.False(request.FindFieldByName("realmId").Accessor.HasValue(message));
        var parsed = (DataMessage)request.Parser.ParseFrom(message.ToByteArray());
        Assert.Equal("t1", parsed.TransactId);
        Assert.Equal("x", ((InvocationReply)InvocationReflection.Descriptor.MessageTypes[1].Parser.ParseFrom(new InvocationReply { Pcr = 2, Payload = ByteString.CopyFromUtf8("x") }.ToByteArray())).Binary.ToStringUtf8());
    }
}
