namespace App.DatabankImport;

/// <summary>
/// How SqlSchemaReader hands an export back: as bytes rather than an IData.
/// </summary>
public enum ExportFormat
{
    Binary
}
