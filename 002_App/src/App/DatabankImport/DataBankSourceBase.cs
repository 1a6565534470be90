namespace App.DatabankImport;

/// <summary>
/// Base of DataBankSource.
/// </summary>
public abstract class DataBankSourceBase
{
}
