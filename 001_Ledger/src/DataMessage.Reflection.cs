/*
 * DataMessage as the protobuf message InvocationReflection ties to the InvokeRequest of its
 * descriptor: the parser, the field names the descriptor gives (pmr, binary, compression,
 * forwarded and the optional transactId and realmId) over the same six values, and the message
 * contract.
 */
using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace Ledger;

public sealed partial class DataMessage : IMessage<DataMessage>
{
    public static MessageParser<DataMessage> Parser { get; } = new(() => new DataMessage());

    public int Pmr { get => Id; set => Id = value; }

    public ByteString Binary { get => Payload; set => Payload = value; }

    public int Compression { get => Revision; set => Revision = value; }

    public bool Forwarded { get => IsEnabled; set => IsEnabled = value; }

    public string? TransactId { get => Name; set => Name = value; }

    public bool HasTransactId => Name != null;

    public void ClearTransactId() => Name = null;

    public string? RealmId { get => Label; set => Label = value; }

    public bool HasRealmId => Label != null;

    public void ClearRealmId() => Label = null;

    public MessageDescriptor Descriptor => InvocationReflection.Descriptor.MessageTypes[0];

    public int CalculateSize() => ToByteArray().Length;

    public void MergeFrom(DataMessage message) => MergeFrom(new CodedInputStream(message.ToByteArray()));

    public DataMessage Clone() => ParseFrom(ToByteArray());

    public bool Equals(DataMessage? other) => other != null && ToByteArray().AsSpan().SequenceEqual(other.ToByteArray());
}
