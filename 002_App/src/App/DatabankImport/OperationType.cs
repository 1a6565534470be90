namespace App.DatabankImport;

/// <summary>
/// What a row read for export does at its target.
/// </summary>
public enum OperationType
{
    Insert,
    Update,
    Delete
}
