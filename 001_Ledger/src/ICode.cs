/*
 * A generated code package: the zip archive of its sources, and the name and formal name of
 * its principal document.
 */
namespace Ledger;

public partial interface ICode
{
    byte[] Archive { get; }

    string Name { get; }

    string Detail { get; }
}
