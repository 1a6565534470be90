/*
 * Stages a database write and turns invocation requests into binary results. Write opens a
 * transaction continuum, then feeds each incoming record into a reader and looks up each new
 * position's track type. It checks key and temporal settings against that type, then groups the
 * generated content blocks into one deposit handle per cache key. Each handle is compressed in
 * parallel, and the deposits are committed through the transaction. Failures never leave Write:
 * they mark the continuum as errored, and statistics are still returned.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using BelteRia.Acid.Interfaces;
using BelteRia.Analyse;
using BelteRia.Analyse.Interfaces;
using BelteRia.Bind.Interfaces;
using BelteRia.Bind.ProtoBuf;
using BelteRia.Bind.ProtoBuf.Segment;
using BelteRia.Data;
using BelteRia.Data.Vector;
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger;

public sealed partial class ApiRouter : IClusterClient
{
    /// <summary>
    /// The continuum is created before the try block so that both catch handlers can stamp its
    /// status and error code.
    /// </summary>
    public IStatistics Write(IWriteApi api, CancellationToken token)
    {
        IContinuum item = Transactor.BeginContinuum(ShortId.CreateRandom(), Acidity.Creation);

        try
        {
            // Get an unused identifier to use when building PDU
            ShortId identifier = ShortId.CreateRandom();

            // Default track tool and data unit
            List<IProgramElement> units = [];
            // The reader collects every record written in the first loop; its Encoded summaries
            // are then walked twice, first for validation and then for code building.
            ReferenceReader induction = new(Serial);
            // English and British English specified with 'en-gb'
            System.Globalization.CultureInfo culture = new("En-gb");
            // Determine if a null character will form the name
            bool nullCharacter = false;
            // Ordinariness
            long ordinachron = int.MaxValue;
            // Dictionary of PDU and Track
            Dictionary<ShortId, Track> tracker = [];

            // Loop PDU info and begin tracking
            foreach (IWrite unit in api.Writes)
            {
                // Determine if we are working with the information we expect
                if (ordinachron != unit.Pcr)
                {
                    // Get the name
                    IProgramDescriptor name = Serial.Registry.GetProgram(unit.Pcr) ?? throw new IncidentException((ShortId)"5K6FJRIG");
                    if (!ShortId.TryParse(name.ProgramId, out ShortId idKey)) throw new IncidentException((ShortId)"EFK55F79");
                    if (!Contains(idKey)) throw new IncidentException((ShortId)"O1OCLZWP");
                    // TryAdd keeps the first track registered for an identifier, so a repeated
                    // identifier at another ordinality does not overwrite it.
                    _ = tracker.TryAdd(idKey, GetBin(idKey.Key).Track);
                    // Set ordinality
                    ordinachron = unit.Pcr;
                }

                // Pass to data unit
                induction.Write(unit.Pcr, unit.Binary, culture, nullCharacter);
            }

            foreach (IImportSummary unit in induction.Encoded)
            {
                // Only summaries that carry errors get an error block; every summary gets the
                // key/temporal type checks.
                if (unit.Errors.Count > 0)
                {
                    long length = (long)unit.Cache;

                    ShortId another = unit.Codes;

                    InstructionBlock track = new(length, another.Key, new List<IRecordHeader>(), int.MinValue, (string)ShortId.CreateRandom());

                    track.Instructions = unit.Errors;

                    // Add to our collection
                    units.Add((IProgramElement)track);
                }

                // Validate the type
                Track valueTrack = tracker[unit.Cache];

                // A positive Configuration counts as a key or serial setting, which is
                // rejected for Decimal, Unique, Integer and Serial tracks.
                bool serialEnable = unit.Configuration > nint.Zero;

                if (serialEnable && valueTrack is
                    (Track.Decimal) or
                    (Track.Unique) or
                    (Track.Integer) or
                    (Track.Serial))
                {
                    throw new IncidentException((ShortId)"CFL9XMGZ", valueTrack.ToString());
                }

                // A positive Temporal value is rejected for Binary, Boolean, Byte, Integer and
                // Real tracks.
                bool temporal = unit.Temporal > 0;

                if (temporal && valueTrack is
                    (Track.Binary) or
                    (Track.Boolean) or
                    (Track.Byte) or
                    (Track.Integer) or
                    (Track.Real))
                {
                    throw new IncidentException((ShortId)"NTHXDCQR", valueTrack.ToString());
                }
            }

            // One deposit handle per cache key; summaries sharing a cache key append their code
            // units to the same handle.
            Dictionary<ShortId, DepositHandle> refers = [];

            byte[] pdu = [];

            // Build the content entry of each summary
            foreach (IImportSummary unit in induction.Encoded)
            {
                byte[]? codeCs = unit.Source?.CodeFind(Serial, (ShortId)item.RevisionId, identifier);

                // Both a missing Source and a null result from CodeFind end the write here.
                if (codeCs is null) throw new IncidentException((ShortId)"BHXS2XP1");

                // Concatenation of arrays
                byte[] codeIn = ChunkMerger.Merge(codeCs, pdu, pdu);

                if (!refers.TryGetValue(unit.Cache, out DepositHandle? refer1))
                {
                    if (!ShortId.TryParse(item.RevisionId, out ShortId res)) throw new IncidentException((ShortId)"E9098U74");
                    refer1 = Transactor.DepositApi((long)unit.Cache, (long)res, (long)identifier, []);
                    refers.Add(unit.Cache, refer1);
                }

                // Encoded is rebuilt as a copy plus the new unit, so a handle with three summaries
                // ends up holding three content entries.
                refer1.Encoded = new List<IEntrantRecord>(refer1.Encoded) { Transactor.Contain((long)unit.Codes, codeIn, Extension.Content) };
            }

            int index = 0;
            // The array is sized to the handle count, and each loop iteration fills the next slot,
            // so every slot holds a task before WhenAll.
            Task<Deposit>[] tasks = new Task<Deposit>[refers.Count];

            foreach (KeyValuePair<ShortId, DepositHandle> unit in refers)
            {
                // Process data unit for value
                tasks[index++] = Task<Deposit>.Factory.StartNew(() =>
                {
                    // Each task zips its handle into the program's archive and pushes it
                    // (BuildRequest); the shared token lets cancellation stop the work.
                    return BuildRequest(unit.Value, token);
                }, token);
            }

            Task<Deposit[]> all = Task.WhenAll(tasks);

            try
            {
                // Faults from the compression tasks surface here as an AggregateException and are
                // wrapped with the continuum name.
                all.Wait(token);
            }
            catch (OperationCanceledException)
            {
                // Update the status
                item.Acidity = Acidity.Error;
                IncidentException exception = new((ShortId)"R4AC3IW3", item.RevisionId);
                // The report is compiled with CancellationToken.None so it is not cancelled by the
                // same token.
                _ = Compile(exception, Compress.None, CancellationToken.None);
                throw exception;
            }
            catch (AggregateException ex)
            {
                throw new IncidentException((ShortId)"B02YV17V", (ShortId)item.RevisionId, ex);
            }
            catch (Exception ex)
            {
                throw new IncidentException((ShortId)"K7E7TN7X", (ShortId)item.RevisionId, ex);
            }

            // This guards against finishing the wait without every deposit completing, before
            // Result is read.
            if (all.Status is not TaskStatus.RanToCompletion)
            {
                throw new IncidentException((ShortId)"SOYRY0ZF", item.RevisionId, all.Status.ToString());
            }

            Collection<Deposit> aucs = [];
            foreach (Deposit auc in all.Result)
            {
                aucs.Add(auc);
            }

            // Produce a report
            ITransitionHolder transition = Transactor.BuildSyncApi(identifier, item, units, aucs, []);
            // The continuum returned by processing replaces item, so the statistics reflect the
            // committed state.
            item = Transactor.ResumeApi(transition, token);
        }
        catch (IncidentException ex)
        {
            // Only the first failure is recorded; a continuum already in Error keeps its earlier
            // code.
            if (item.Acidity is not Acidity.Error)
            {
                // Update the item status
                item.Acidity = Acidity.Error;
                item.ErrorCode = (string)ex.TriggerId;
            }
        }
        catch (Exception)
        {
            if (item.Acidity is not Acidity.Error)
            {
                // Update the item status
                item.Acidity = Acidity.Error;
                item.ErrorCode = "ABCDEFGH";
            }
        }

        // This runs on success and on every caught failure, so callers read the outcome from the
        // continuum status.
        return new StatisticsGroup(item, new Collection<IStatistic>(), 0, "IDENTITY");
    }

    /// <summary>
    /// Failures never escape as exceptions; they come back as an error binary built from the
    /// exception message and the request's compression setting.
    /// </summary>
    public IRecordBinary Invoke(IInvokeApi api, ShortId identifier, CancellationToken token)
    {
        try
        {
            // RouteRequest reports the record count through its out parameter, and that count is
            // used to build the binary result.
            byte[] dump = RouteRequest(api, out int count, identifier, token);

            return CreateFromBytes(count, dump);
        }
        catch (Exception ex)
        {
            return ForwardingHelper.RequestResponse(Serial, ex.Message, ex, api.Compress);
        }
    }
}
