/*
 * Declares a subject that carries its original text, its subject text, a sensitivity flag and a
 * comparison string.
 */
namespace Ledger
{
    public interface IComparableSubject
    {
        string Original { get; }

        string Subject { get; }

        bool Sensitive { get; }

        string AsCompare();
    }
}
