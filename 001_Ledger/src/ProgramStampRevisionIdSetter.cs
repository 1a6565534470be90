/*
 * Call proxy; sets the revision id of a program stamp.
 */
namespace Ledger;

internal static partial class ProgramStampRevisionIdSetter
{
    internal static void Invoke(ProgramStamp stamp, string revisionId) => stamp.RevisionId = revisionId;
}
