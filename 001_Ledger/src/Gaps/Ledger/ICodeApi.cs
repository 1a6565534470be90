/*
 * Gap: a request for the code package of a program.
 */
namespace Ledger;

public partial interface ICodeApi
{
}
