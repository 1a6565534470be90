/*
 * Defines an exception identified by a short trigger id, whose formatted form becomes the message,
 * with optional string arguments, a formatted transaction id and an inner exception. The two
 * constructors taking a transaction id check it first and throw a fresh incident if the check
 * fails; the others leave TransactionId null.
 */
namespace
    Ledger;

public sealed class IncidentException
:
    Exception,
    global::BelteRia.Reference.IIncidentException
{
    readonly global::BelteRia.Identity.ShortId triggerId;
    readonly string[] arguments;
    readonly string? transactionId;

    /// <summary>
    /// When no arguments are passed, params supplies an empty array, so Arguments is null only if
    /// null is passed explicitly.
    /// </summary>
    public IncidentException(global::BelteRia.Identity.ShortId triggerId, params string[] arguments)
    :
        base(
            IdFormatter.Apply(triggerId)
        )
    {
        this.triggerId = triggerId;
        this.arguments = arguments;
    }

    public IncidentException(global::BelteRia.Identity.ShortId triggerId, global::BelteRia.Identity.ShortId transactionId, params string[] arguments)
    :
        base(
            IdFormatter.Apply(triggerId)
        )
    {
        // transactionId is passed by ref, so the value formatted below is whatever the check
        // leaves in it.
        if (!ShortIdEquals.Invoke(ref transactionId)) throw new IncidentException(IdentityFactory.Apply("D1218126"));
        this.triggerId = triggerId;
        this.transactionId = IdFormatter.Apply(transactionId);
        this.arguments = arguments;
    }

    public IncidentException(global::BelteRia.Identity.ShortId triggerId, Exception inner, params string[] arguments)
    :
        base(
            IdFormatter.Apply(triggerId),
            inner
        )
    {
        this.triggerId = triggerId;
        this.arguments = arguments;
    }

    public IncidentException(global::BelteRia.Identity.ShortId triggerId, global::BelteRia.Identity.ShortId transactionId, Exception inner, params string[] arguments)
    :
        base(
            IdFormatter.Apply(triggerId),
            inner
        )
    {
        if (!ShortIdEquals.Invoke(ref transactionId)) throw new IncidentException(IdentityFactory.Apply("S5QWC5N7"));
        this.triggerId = triggerId;
        this.transactionId = IdFormatter.Apply(transactionId);
        this.arguments = arguments;
    }

    /// <summary>
    /// Computed on each read from a helper over this instance, not from the stored triggerId field.
    /// </summary>
    public string
        Trigger => IdFormatter.Apply(
            IncidentExceptionTriggerId.Invoke(this)
        );

    public global::BelteRia.Identity.ShortId TriggerId => triggerId;
    public string[] Arguments => arguments;

    public string? TransactionId
    {
        get => transactionId;
    }

    /// <summary>
    /// Exposes the base InnerException, which stays null unless a constructor taking inner was
    /// used.
    /// </summary>
    public Exception? Inner
    {
        get => InnerException;
    }
} //IncidentException
