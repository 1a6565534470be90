/*
 * Declares a cursor over operation records whose current record may be null.
 */
namespace Ledger
{
    public interface IVersionCursor
    {
        IOperationRecord? Current { get; set; }

        void Insert(IOperationRecord version);
    }
}
