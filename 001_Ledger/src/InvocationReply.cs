/*
 * The reply message of the Invoker gRPC service: a status (pcr) and the serialized payload,
 * as protobuf fields 1 and 2.
 */
using Google.Protobuf;

namespace Ledger;

public sealed partial class InvocationReply
{
    public int Pcr { get; set; }

    public ByteString Payload { get; set; } = ByteString.Empty;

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
        if (Pcr != 0) { output.WriteTag(1, WireFormat.WireType.Varint); output.WriteInt32(Pcr); }
        if (!Payload.IsEmpty) { output.WriteTag(2, WireFormat.WireType.LengthDelimited); output.WriteBytes(Payload); }
    }

    public static InvocationReply ParseFrom(byte[] data)
    {
        var message = new InvocationReply();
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
                case 1: Pcr = input.ReadInt32(); break;
                case 2: Payload = input.ReadBytes(); break;
                default: input.SkipLastField(); break;
            }
        }
    }
}
