/*
 * Holds an original string, a subject and a flag, and yields a comparison form that is upper-cased
 * unless a check on this instance returns true.
 */
namespace
    Ledger;

internal sealed class SensitiveValue
:
    IComparableSubject
{
    readonly string original;
    readonly string subject;
    readonly bool sensitive;

    public SensitiveValue(
        string original,
        string subject,
        bool sensitive
    )
    {
        this.original = original;
        this.subject = subject;
        this.sensitive = sensitive;
    }

    public string Original => original;

    public string Subject => subject;

    public bool Sensitive => sensitive;

    /// <summary>
    /// For example, a token of "abc" gives "ABC" when the check returns false and "abc" unchanged
    /// when it returns true.
    /// </summary>
    public string AsCompare() => !ComparableSubjectSensitive.Invoke(this) ? 
            ComparableSubjectSubject.Invoke(this).ToUpper() :
            ComparableSubjectSubject.Invoke(this);
} //SensitiveValue
