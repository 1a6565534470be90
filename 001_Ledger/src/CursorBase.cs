/*
 * The base contract of cursors and extractors.
 */
namespace Ledger;

public partial interface CursorBase
{
}
