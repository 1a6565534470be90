/*
 * The content of one file of a package.
 */
namespace Ledger;

public partial interface IFileContent
{
}
