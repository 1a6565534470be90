using System;
using Ledger;
using Xunit;

namespace Backend.Tests.Ledger;

public class PayloadSerializerTests
{
    [Fact]
    public void Nothing_to_write_or_read_gives_empty_bytes_and_default_values()
    {
        Assert.Empty(PayloadSerializer.Serialize<object>(null, null!));
        Assert.Empty(PayloadWriter.Serialize<object?>(null, null!));
        Assert.Null(ObjectDeserializer.Deserialize<string>(Array.Empty<byte>(), null!, null!));
    }
}
