/*
 * Gap: a node of a document.
 */
namespace Ledger;

public partial interface IDocumentNode
{
}
