/*
 * InvocationReply as the protobuf message InvocationReflection ties to the InvokeReply of its
 * descriptor: the parser, the binary field name over the payload, and the message contract.
 */
using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace Ledger;

public sealed partial class InvocationReply : IMessage<InvocationReply>
{
    public static MessageParser<InvocationReply> Parser { get; } = new(() => new InvocationReply());

    public ByteString Binary { get => Payload; set => Payload = value; }

    public MessageDescriptor Descriptor => InvocationReflection.Descriptor.MessageTypes[1];

    public int CalculateSize() => ToByteArray().Length;

    public void MergeFrom(InvocationReply message) => MergeFrom(new CodedInputStream(message.ToByteArray()));

    public InvocationReply Clone() => ParseFrom(ToByteArray());

    public bool Equals(InvocationReply? other) => other != null && ToByteArray().AsSpan().SequenceEqual(other.ToByteArray());
}
