/*
 * The request message of the Invoker gRPC service, which BalancedRpcClient sends: a page
 * number, the serialized payload, a revision, a flag and two optional texts, as protobuf fields 1
 * to 6 in that order.
 */
using Google.Protobuf;

namespace Ledger;

public sealed partial class DataMessage
{
    public int Id { get; set; }

    public ByteString Payload { get; set; } = ByteString.Empty;

    public int Revision { get; set; }

    public bool IsEnabled { get; set; }

    public string? Name { get; set; }

    public string? Label { get; set; }

    public byte[] ToByteArray()
    {
        using var stream = new System.IO.MemoryStream();
        var output = new CodedOutputStream(stream);
        WriteTo(output);
        output.Flush();
        return stream.ToArray();
    }

    public void WriteTo(CodedOutputStream output)
    {
        if (Id != 0) { output.WriteTag(1, WireFormat.WireType.Varint); output.WriteInt32(Id); }
        if (!Payload.IsEmpty) { output.WriteTag(2, WireFormat.WireType.LengthDelimited); output.WriteBytes(Payload); }
        if (Revision != 0) { output.WriteTag(3, WireFormat.WireType.Varint); output.WriteInt32(Revision); }
        if (IsEnabled) { output.WriteTag(4, WireFormat.WireType.Varint); output.WriteBool(IsEnabled); }
        if (Name != null) { output.WriteTag(5, WireFormat.WireType.LengthDelimited); output.WriteString(Name); }
        if (Label != null) { output.WriteTag(6, WireFormat.WireType.LengthDelimited); output.WriteString(Label); }
    }

    public static DataMessage ParseFrom(byte[] data)
    {
        var message = new DataMessage();
        message.MergeFrom(new CodedInputStream(data));
        return message;
    }

    public void MergeFrom(CodedInputStream input)
    {
        uint tag;
        while ((tag = input.ReadTag()) != 0)
        {
            switch (WireFormat.GetTagFieldNumber(tag))
            {
                case 1: Id = input.ReadInt32(); break;
                case 2: Payload = input.ReadBytes(); break;
                case 3: Revision = input.ReadInt32(); break;
                case 4: IsEnabled = input.ReadBool(); break;
                case 5: Name = input.ReadString(); break;
                case 6: Label = input.ReadString(); break;
                default: input.SkipLastField(); break;
            }
        }
    }
}
