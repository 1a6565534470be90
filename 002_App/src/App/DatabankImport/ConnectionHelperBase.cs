namespace App.DatabankImport;

/// <summary>
/// Base of AsyncConnectionOpener.
/// </summary>
public abstract class ConnectionHelperBase
{
}
