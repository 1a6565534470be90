/*
 * Members of an attribute that the SQL Server import and the WinForms screens read.
 */
namespace BelteRia.Interchange.Interfaces;

public partial interface IAttribute
{
    int Ordinal { get; }
    string Name { get; }
    string Formal { get; }
    string Path { get; }
    bool IsKey { get; }
    IStructure Structure { get; }
    /// <summary>
    /// Left out of the export when set.
    /// </summary>
    bool Skip { get; set; }
}
