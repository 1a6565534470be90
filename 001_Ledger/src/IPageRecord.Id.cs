/*
 * The id (text) of a page (ProgramConfiguration holds it); ApiRouter.Configure keys pages by it.
 */
namespace Ledger;

public partial interface IPageRecord
{
    string LinearId8 { get; }
}
