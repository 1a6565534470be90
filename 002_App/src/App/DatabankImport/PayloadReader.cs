using System.IO;
using System.Resources;

namespace App.DatabankImport;

/// <summary>
/// Reads the hidden Int32 constants of the SQL Server import from the assembly's embedded payload
/// resource, decoded by PayloadDecoder. The resource is not in the repository, so every read
/// fails with MissingManifestResourceException.
/// </summary>
internal static class PayloadReader
{
    private const string ResourceName = "App.Payload";

    internal static int ReadInt32(int offset)
    {
        using Stream? stream = typeof(PayloadReader).Assembly.GetManifestResourceStream(ResourceName);
        if (stream is null)
            throw new MissingManifestResourceException($"Hidden constant {offset}: embedded resource {ResourceName} is not shipped");
        return BitConverter.ToInt32(PayloadDecoder.DecodeWithFallback(0, stream), offset);
    }
}
