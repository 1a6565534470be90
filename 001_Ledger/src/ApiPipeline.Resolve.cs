/*
 * Resolves revision records and transaction definitions for the pipeline, either from a sorted
 * in-memory list guarded by a gate or by forwarding a mapped request to the remote Client.
 * GetOrLoadEntry and AcquireContinuum share the entries list: the first inserts an identity-keyed
 * revision when none exists, and the second finds that record, turns it into a single-block
 * transaction, runs it through Synchronize2 and then drops it from the list. The Fetch, Find and
 * TryFetch methods each make one Forward call and turn a null reply into an IncidentException.
 * Every overload with the extra bool either ignores it or throws when it is true.
 */
using BelteRia.Acid.Interfaces;
using BelteRia.Identity;
using BelteRia.Reference;
using System;
using System.Collections.ObjectModel;
using System.Threading;

namespace Ledger;

public sealed partial class ApiPipeline : IWriterHost {

    /// <summary>
    /// Returns the record LedgerTrack already knows, otherwise the matching record in entries,
    /// otherwise a new Revision inserted into entries; only the first path applies TransactionRecordAciditySetter.
    /// </summary>
    private ITransactionRecord GetOrLoadEntry(IRevisionRef reference, CancellationToken ct) {
        if (!ShortId.TryParse(RevisionRefProgramId.Invoke(reference), out ShortId entryId))
	    throw new IncidentException(IdentityFactory.Describe("WKF9PT0B"), Array.Empty<string>());

	// This lookup runs without the gate and is repeated after the gate is taken, because another
	// caller may have produced the record between this check and the wait.
	ITransactionRecord? entry = LedgerTrack.Invoke(Writer, entryId.Key);
	if (entry != null) {
	    TransactionRecordAciditySetter.Invoke(entry, (Acidity)EmbeddedData.ReadInt32(17228));
	    return entry;
	}

	// The identity id is parsed only when the fast path misses, so an unparsable identity part
	// still succeeds if LedgerTrack already holds the entry id.
	if (!ShortId.TryParse(RevisionRefRevisionId.Invoke(reference), out ShortId identityId))
	    throw new IncidentException(IdentityFactory.Describe("XK439YKR"), Array.Empty<string>());

	// Wait sits outside the try, so a cancellation while waiting escapes unwrapped, and Release is
	// never called for a gate that was not entered.
	gate.Wait(ct);
	try {
	    entry = LedgerTrack.Invoke(Writer, entryId.Key);
	    if (entry != null)
		return entry;

	    // The probe carries only identity-derived fields, and entries must stay sorted by
	    // Revision's own ordering for BinarySearch to find anything.
	    var key = new Revision((IContinuum)new ContinuumRevision(IdFormatter.Format(identityId),
								      (Acidity)EmbeddedData.ReadInt32(17232),
								      EmbeddedData.ReadInt32(17236),
								      "IDENTITY"));

	    // List BinarySearch returns the match index, or the bitwise complement of the insertion
	    // point on a miss; for example a miss that belongs before index 2 yields -3, and ~(-3) is
	    // 2.
	    int ndx = entries.BinarySearch(key);
	    if (ndx >= EmbeddedData.ReadInt32(17240))
		return entries[ndx];

	    entry = new Revision(IdFormatter.Format(identityId),
				 (Acidity)EmbeddedData.ReadInt32(17244),
				 DateTime.UtcNow,
				 Clock.NextKey(),
				 EmbeddedData.ReadInt32(17248),
				 IdFormatter.Format(ShortId.CreateRandom()));

	    // Inserting at the complement keeps entries sorted, so later searches here and in
	    // AcquireContinuum still find records.
	    entries.Insert(~ndx, entry);
	} catch (Exception e) {
	    // Any failure inside the gate, from LedgerTrack, the search or the insert, is rethrown as one
	    // coded incident with the original as inner exception.
	    throw new IncidentException(IdentityFactory.Describe("6BUOGANB"), e, Array.Empty<string>());
	} finally {
	    gate.Release();
	}
	return entry;
    }

    /// <summary>
    /// The flag is ignored; both overloads behave the same.
    /// </summary>
    private ITransactionRecord GetOrLoadEntry(IRevisionRef reference, bool _eX, CancellationToken ct) => GetOrLoadEntry(reference, ct);

    private ITransactionRecord FetchEntry(IRevisionRef reference, CancellationToken ct) {
	Revision? entry = ForwardingHelper.Forward<ProgramStamp, Revision>(Client, RevisionRefMapper.Convert(reference),
									   EmbeddedData.ReadInt32(17252),
									   EmbeddedData.ReadInt32(17256) != 0,
									   null, null,
									   (Compress)EmbeddedData.ReadInt32(17260),
									   ct);
	// A null reply is treated as a failed lookup; each method and overload has its own code, so a
	// logged incident names the exact call site.
	if (entry == null)
	    throw new IncidentException(IdentityFactory.Describe("1NTVXMNT"), Array.Empty<string>());
	return entry;
    }

    private ITransactionRecord FetchEntry(IRevisionRef reference, bool _eX, CancellationToken ct) {
	// With the flag set, the call fails before any request is sent.
	if (_eX)
	    throw new IncidentException(IdentityFactory.Describe("WT7NIU6M"), Array.Empty<string>());

	Revision? entry = ForwardingHelper.Forward<ProgramStamp, Revision>(Client, RevisionRefMapper.Convert(reference),
									   EmbeddedData.ReadInt32(17264),
									   EmbeddedData.ReadInt32(17268) != 0,
									   null, null,
									   (Compress)EmbeddedData.ReadInt32(17272),
									   ct);
	if (entry == null)
	    throw new IncidentException(IdentityFactory.Describe("KRIE7O3T"), Array.Empty<string>());
	return entry;
    }

    /// <summary>
    /// Builds a transaction entirely locally from random ids and the clock, with no blocks and no
    /// call to Client.
    /// </summary>
    private ITransactionDefinition LoadApiContinuum(IContinuumApi endpoint, CancellationToken ct) {
	// An endpoint value that does parse as a ShortId is rejected, and the parsed id itself is
	// discarded.
	if (ShortId.TryParse(ContinuumApiRevisionId.Invoke(endpoint), out _))
	    throw new IncidentException(IdentityFactory.Describe("R2F1L179"), Array.Empty<string>());

	// Reads CurrentKey, where GetOrLoadEntry calls NextKey.
	var identity = new Revision(IdFormatter.Format(ShortId.CreateRandom()),
				    (Acidity)EmbeddedData.ReadInt32(17276),
				    DateTime.UtcNow,
				    Clock.CurrentKey(),
				    EmbeddedData.ReadInt32(17280),
				    IdFormatter.Format(ShortId.CreateRandom()));

	return new Transaction(
	    (Acidity)EmbeddedData.ReadInt32(17284),
	    new TimeLimitRule(
		EmbeddedData.ReadInt32(17288),
		(Limitation)EmbeddedData.ReadInt32(17292),
		EmbeddedData.ReadInt32(17296),
		"IDENTITY"),
	    identity,
	    new Collection<Block>(),
	    null,
	    EmbeddedData.ReadInt32(17300),
	    IdFormatter.Format(ShortId.CreateRandom()));
    }

    private ITransactionDefinition LoadApiContinuum(IContinuumApi endpoint, bool _eX, CancellationToken ct) => LoadApiContinuum(endpoint, ct);

    private ITransactionDefinition FetchApiContinuum(IContinuumApi endpoint, CancellationToken ct) {
	Transaction? transaction = ForwardingHelper.Forward<RevisionApi, Transaction>(Client, ContinuumApiMapper.Convert(endpoint),
										     EmbeddedData.ReadInt32(17304),
										     EmbeddedData.ReadInt32(17308) != 0,
										     null, null,
										     (Compress)EmbeddedData.ReadInt32(17312),
										     ct);
	if (transaction == null)
	    throw new IncidentException(IdentityFactory.Describe("HELI56D8"), Array.Empty<string>());
	return transaction;
    }

    private ITransactionDefinition FetchApiContinuum(IContinuumApi endpoint, bool _eX, CancellationToken ct) {
	if (_eX)
	    throw new IncidentException(IdentityFactory.Describe("TA3A862N"), Array.Empty<string>());

	Transaction? transaction = ForwardingHelper.Forward<RevisionApi, Transaction>(Client, ContinuumApiMapper.Convert(endpoint),
										     EmbeddedData.ReadInt32(17316),
										     EmbeddedData.ReadInt32(17320) != 0,
										     null, null,
										     (Compress)EmbeddedData.ReadInt32(17324),
										     ct);
	if (transaction == null)
	    throw new IncidentException(IdentityFactory.Describe("PH372R53"), Array.Empty<string>());
	return transaction;
    }

    private IContinuum AcquireContinuum(ITransitionHolder holder, CancellationToken ct) {
	// The identity id is reached through the holder's task, then its shared part, then its name.
	if (!ShortId.TryParse(NameExtractor.Invoke(TransitionStateContinuum.Invoke(TransitionHolderTransition.Invoke(holder))), out ShortId identityId))
	    throw new IncidentException(IdentityFactory.Describe("W4F03NM8"), Array.Empty<string>());

	// Assigned before the gate is taken so the finally block always has a value to test.
	int ndx = EmbeddedData.ReadInt32(17328);
	gate.Wait(ct);
	try {
	    var key = new Revision((IContinuum)new ContinuumRevision(IdFormatter.Format(identityId),
								      (Acidity)EmbeddedData.ReadInt32(17332),
								      EmbeddedData.ReadInt32(17336),
								      "IDENTITY"));
	    ndx = entries.BinarySearch(key);
	    // A search miss raises an incident inside the try, which the catch below wraps again under
	    // its own code.
	    if (ndx < EmbeddedData.ReadInt32(17340))
		throw new IncidentException(IdentityFactory.Describe("RFP7UAIN"), Array.Empty<string>());

	    ITransactionRecord entry = entries[ndx];
	    TransactionRecordAciditySetter.Invoke(entry, (Acidity)EmbeddedData.ReadInt32(17344));

	    // The found record becomes the transaction's revision and the holder's task its single
	    // block.
	    var transaction = new Transaction(
		(Acidity)EmbeddedData.ReadInt32(17348),
		new TimeLimitRule(
		    EmbeddedData.ReadInt32(17352),
		    (Limitation)EmbeddedData.ReadInt32(17356),
		    EmbeddedData.ReadInt32(17360),
		    IdFormatter.Format(ShortId.CreateRandom())),
		RevisionConverter.Convert(entry),
		new Collection<Block>{
		    BlockMapper.Convert(TransitionHolderTransition.Invoke(holder))
		},
		null,
		EmbeddedData.ReadInt32(17364),
		IdFormatter.Format(ShortId.CreateRandom()));

	    // A fresh scheduler is made per call, whereas GetContinuum hands the shared Dispatcher to
	    // Synchronize2.
	    var scheduler = new JobScheduler();
	    JobSchedulerBegin.Invoke(scheduler, new TransactionJob(transaction));
	    // Synchronize2 runs while the gate is still held, so GetOrLoadEntry and other acquisitions
	    // wait until it finishes.
	    return Synchronize2(scheduler, holder, ct);
	} catch (Exception e) {
	    throw new IncidentException(IdentityFactory.Describe("TKYEFE53"), e, Array.Empty<string>());
	} finally {
	    // Once the search result passes this check, the record is removed whether Synchronize2
	    // returns or throws, so it is not found by a later acquisition.
	    if (ndx >= EmbeddedData.ReadInt32(17368))
		entries.RemoveAt(ndx);
	    gate.Release();
	}
    }

    private IContinuum AcquireContinuum(ITransitionHolder holder, bool _eX, CancellationToken ct) => AcquireContinuum(holder, ct);

    private IContinuum FindContinuum(ITransitionHolder holder, CancellationToken ct) {
	ContinuumRevision? continuum = ForwardingHelper.Forward<TransitionHolder, ContinuumRevision>(Client, TransitionHolderMapper.Convert(holder),
												    EmbeddedData.ReadInt32(17372),
												    EmbeddedData.ReadInt32(17376) != 0,
												    null, null,
												    (Compress)EmbeddedData.ReadInt32(17380),
												    ct);
	if (continuum == null)
	    throw new IncidentException(IdentityFactory.Describe("KVD96CPR"), Array.Empty<string>());
	return continuum;
    }

    private IContinuum FindContinuum(ITransitionHolder holder, bool _eX, CancellationToken ct) {
	if (_eX)
	    throw new IncidentException(IdentityFactory.Describe("L7E5U0DQ"), Array.Empty<string>());

	ContinuumRevision? continuum = ForwardingHelper.Forward<TransitionHolder, ContinuumRevision>(Client, TransitionHolderMapper.Convert(holder),
												    EmbeddedData.ReadInt32(17384),
												    EmbeddedData.ReadInt32(17388) != 0,
												    null, null,
												    (Compress)EmbeddedData.ReadInt32(17392),
												    ct);
	if (continuum == null)
	    throw new IncidentException(IdentityFactory.Describe("828YUDXD"), Array.Empty<string>());
	return continuum;
    }

    /// <summary>
    /// Unlike AcquireContinuum, this takes no gate and leaves entries untouched.
    /// </summary>
    private IContinuum GetContinuum(ITransitionHolder holder, CancellationToken ct) => Synchronize2(Dispatcher, holder, ct);

    private IContinuum GetContinuum(ITransitionHolder holder, bool _eX, CancellationToken ct) => GetContinuum(holder, ct);

    /// <summary>
    /// Same request and reply types as FindContinuum, with its own Forward arguments and incident
    /// codes.
    /// </summary>
    private IContinuum TryFetchContinuum(ITransitionHolder holder, CancellationToken ct) {
	ContinuumRevision? continuum = ForwardingHelper.Forward<TransitionHolder, ContinuumRevision>(Client, TransitionHolderMapper.Convert(holder),
												    EmbeddedData.ReadInt32(17396),
												    EmbeddedData.ReadInt32(17400) != 0,
												    null, null,
												    (Compress)EmbeddedData.ReadInt32(17404),
												    ct);
	if (continuum == null)
	    throw new IncidentException(IdentityFactory.Describe("N19DWIHV"), Array.Empty<string>());
	return continuum;
    }

    private IContinuum TryFetchContinuum(ITransitionHolder holder, bool _eX, CancellationToken ct) {
	if (_eX)
	    throw new IncidentException(IdentityFactory.Describe("3ZUYTGD9"), Array.Empty<string>());

	ContinuumRevision? continuum = ForwardingHelper.Forward<TransitionHolder, ContinuumRevision>(Client, TransitionHolderMapper.Convert(holder),
												    EmbeddedData.ReadInt32(17408),
												    EmbeddedData.ReadInt32(17412) != 0,
												    null, null,
												    (Compress)EmbeddedData.ReadInt32(17416),
												    ct);
	if (continuum == null)
	    throw new IncidentException(IdentityFactory.Describe("H4TIONQX"), Array.Empty<string>());
	return continuum;
    }
}
