/*
 * The writer host's state. Writer is the ledger of programs that transactions are recorded in,
 * Filter the registry of the latest revision of each program, Clock the transaction key counter,
 * Root the program/element index instructions are applied to and Dispatcher the scheduler
 * progress jobs go to. entries holds the revisions begun here and not yet committed, sorted by
 * Revision's own order and guarded by gate. Client is the peer ledger the remote steps forward
 * to; the constructor hands in none, so a host serves requests through its local steps until one
 * is set. The parts whose construction reads embedded data are made on first use, so building a
 * host does not.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Ledger;

public sealed partial class ApiPipeline
{
    private readonly SemaphoreSlim gate = new SemaphoreSlim(1, 1);

    private readonly List<ITransactionRecord> entries = new List<ITransactionRecord>();

    private readonly Lazy<ILedger> writer = new Lazy<ILedger>(() => new ProgramRegistry());

    private readonly Lazy<IProgramStore> root = new Lazy<IProgramStore>(() => new ProgramIndex());

    private readonly Lazy<IJobRunner> dispatcher = new Lazy<IJobRunner>(() => new JobScheduler());

    internal ISerialProvider? Client { get; set; }

    private IArchiveService? incidentDepositor;

    private ILedger Writer => writer.Value;

    private IRevisionRegistry Filter { get; } = new RevisionRegistry();

    private RevisionClock Clock { get; } = new RevisionClock();

    private IProgramStore Root => root.Value;

    private IJobRunner Dispatcher => dispatcher.Value;
}
