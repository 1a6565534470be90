/*
 * Routes serialized requests for the ApiRouter partial class. Each private Process method decodes
 * its byte payload with the serializer from ClusterClientSerial.Get(this) and rejects a null result
 * with an IncidentException. It then hands the request to the transactor from
 * ClusterClientTransactor.Get(this), or to an archive chosen by GetArchive. It converts the handler's
 * interface result to a concrete type and encodes it with the same compress setting it used to
 * decode. Forward, Pull and Fetch work on interface objects instead of bytes. Compile stores an
 * IncidentException as a one-item WriteBatch and answers with the new incident id, or with a
 * CreateFromError reply if storing throws.
 */
using Microsoft.Extensions.Logging;

namespace Ledger
{
    public sealed partial class ApiRouter : IClusterClient
    {
        /// <summary>
        /// Continuum request: the payload must decode to a TransitionHolder, and the transactor's
        /// IContinuum result is turned into a ContinuumRevision before it is encoded.
        /// </summary>
        private byte[] ProcessContinuum(
            byte[] data, BelteRia.Reference.Compress compress, bool validate, System.Threading.CancellationToken cancellationToken)
        {
            TransitionHolder? request = ClusterClientSerial.Get(this).Deserialize<TransitionHolder>(data, compress);
            // A payload that decodes to null becomes an IncidentException with code 5M3U3WAH and
            // no arguments; most handlers below repeat this check with the same code.
            if (request == null)
                throw new IncidentException(IdentityFactory.Resolve("5M3U3WAH"), System.Array.Empty<string>());
            TransitionHolder transition = request;
            BelteRia.Acid.Interfaces.IContinuum continuum = ClusterClientTransactor.Get(this).ConnectApi(transition, validate, cancellationToken);
            // The reply uses the caller's compress value, so a request sent compressed gets a
            // compressed answer.
            return ClusterClientSerial.Get(this).Serialize<ContinuumRevision>(
                ContinuumConverter.Convert(continuum), compress);
        }

        /// <summary>
        /// Transaction request: decodes a ProgramStamp and lets WriterHostBeginTrack run it against the
        /// transactor with the caller's validate flag and token. The resulting ITransactionRecord
        /// is encoded as a Revision.
        /// </summary>
        private byte[] ProcessTransaction(
            byte[] data, BelteRia.Reference.Compress compress, bool validate, System.Threading.CancellationToken cancellationToken)
        {
            ProgramStamp? request = ClusterClientSerial.Get(this).Deserialize<ProgramStamp>(data, compress);
            if (request == null)
                throw new IncidentException(IdentityFactory.Resolve("5M3U3WAH"), System.Array.Empty<string>());
            ProgramStamp stamp = request;
            ITransactionRecord record = WriterHostBeginTrack.Invoke(ClusterClientTransactor.Get(this), stamp, validate, cancellationToken);
            return ClusterClientSerial.Get(this).Serialize<Revision>(
                RevisionConverter.Convert(record), compress);

        }

        /// <summary>
        /// Applies a RevisionApi through the transactor's AttachContinuumApi. The resulting
        /// ITransactionDefinition is returned as a Transaction, so the reply type differs from the
        /// request type.
        /// </summary>
        private byte[] ProcessContinuumApi(
            byte[] data, BelteRia.Reference.Compress compress, bool validate, System.Threading.CancellationToken cancellationToken)
        {
            RevisionApi? request = ClusterClientSerial.Get(this).Deserialize<RevisionApi>(data, compress);
            if (request == null)
                throw new IncidentException(IdentityFactory.Resolve("5M3U3WAH"), System.Array.Empty<string>());
            RevisionApi revisionApi = request;
            ITransactionDefinition definition = ClusterClientTransactor.Get(this).AttachContinuumApi(revisionApi, validate, cancellationToken);
            return ClusterClientSerial.Get(this).Serialize<Transaction>(TransactionConverter.Convert(definition), compress);
        }

        /// <summary>
        /// Same decode, null check and ContinuumRevision reply as ProcessContinuum, but it calls
        /// SuspendApi on the transactor. It logs one information entry before decoding and one before
        /// tracking, so the log shows which step was reached.
        /// </summary>
        private byte[] TrackDeserialize(
            byte[] data, BelteRia.Reference.Compress compress, bool validate, System.Threading.CancellationToken cancellationToken)
        {
            this.logger.LogInformation("Tracked Deserialize");
            TransitionHolder? request =
                ClusterClientSerial.Get(this).Deserialize<TransitionHolder>(data, compress);
            if (request == null)
                throw new IncidentException(IdentityFactory.Resolve("5M3U3WAH"), System.Array.Empty<string>());
            TransitionHolder transition = request;
            this.logger.LogInformation("Tracked Transactor.Track");
            BelteRia.Acid.Interfaces.IContinuum continuum = ClusterClientTransactor.Get(this).SuspendApi(transition, validate, cancellationToken);
            return ClusterClientSerial.Get(this).Serialize<ContinuumRevision>(ContinuumConverter.Convert(continuum), compress);
        }

        /// <summary>
        /// Read counterpart of ProcessContinuum: the same flow, with the transactor's ResumeApi in place
        /// of ConnectApi.
        /// </summary>
        private byte[] ProcessRead(byte[] data, BelteRia.Reference.Compress compress, bool validate, System.Threading.CancellationToken cancellationToken)
        {
            TransitionHolder? request = ClusterClientSerial.Get(this).Deserialize<TransitionHolder>(data, compress);
            if (request == null)
                throw new IncidentException(IdentityFactory.Resolve("5M3U3WAH"), System.Array.Empty<string>());
            TransitionHolder transition = request;
            BelteRia.Acid.Interfaces.IContinuum continuum = ClusterClientTransactor.Get(this).ResumeApi(transition, validate, cancellationToken);
            return ClusterClientSerial.Get(this).Serialize<ContinuumRevision>(
                ContinuumConverter.Convert(continuum), compress);
        }

        /// <summary>
        /// Delete request: SyncSessionFactory builds an ISyncSession2 from the decoded SyncRecord
        /// through the transactor, and the session is returned as a SyncProgram.
        /// </summary>
        private byte[] ProcessDelete(
            byte[] data, BelteRia.Reference.Compress compress, bool validate, System.Threading.CancellationToken cancellationToken)
        {
            SyncRecord? request = ClusterClientSerial.Get(this).Deserialize<SyncRecord>(data, compress);
            if (request == null)
                throw new IncidentException(IdentityFactory.Resolve("5M3U3WAH"), System.Array.Empty<string>());
            SyncRecord record = request;
            ISyncSession2 session = SyncSessionFactory.Invoke(
                ClusterClientTransactor.Get(this), record, validate, cancellationToken);
            return ClusterClientSerial.Get(this).Serialize<SyncProgram>(
                SyncProgramConverter.Convert(session), compress);
        }

        /// <summary>
        /// The string from ProgramKeyedProgramKey must parse as a ShortId, or WVJZF80P is thrown before
        /// any archive is looked up. The parsed id goes through IdentityConverter to pick the
        /// archive, and ArchiveServicePush's result is returned as it is.
        /// </summary>
        public IProgramKeyed Forward(IProgramKeyed keyed, System.Threading.CancellationToken cancellationToken)
        {
            BelteRia.Identity.ShortId id;
            if (!BelteRia.Identity.ShortId.TryParse(ProgramKeyedProgramKey.Invoke(keyed), out id))
                throw new IncidentException(IdentityFactory.Resolve("WVJZF80P"), System.Array.Empty<string>());
            return ArchiveServicePush.Invoke(
                GetBin(IdentityConverter.Resolve(id)), keyed, cancellationToken);
        }

        /// <summary>
        /// Update request: the archive is chosen from the record itself through ProgramKeyedProgramKey,
        /// whereas ProcessRemove works through the transactor. A null payload here gives code
        /// HVS2UQCR.
        /// </summary>
        private byte[] ProcessUpdate(
            byte[] data, BelteRia.Reference.Compress compress, bool validate, System.Threading.CancellationToken cancellationToken)
        {
            ZipKeyRecord? request = ClusterClientSerial.Get(this).Deserialize<ZipKeyRecord>(data, compress);
            if (request == null)
                throw new IncidentException(IdentityFactory.Resolve("HVS2UQCR"), System.Array.Empty<string>());
            ZipKeyRecord record = request;
            // record is replaced by the converted result of ArchiveServicePush, so the reply carries
            // that result rather than the record that was sent.
            record = ZipKeyRecordConverter.Convert(ArchiveServicePush.Invoke
                (GetBin(ProgramKeyedProgramKey.Invoke(record)), record, validate, cancellationToken));
            return ClusterClientSerial.Get(this).Serialize(record, compress);
        }

        /// <summary>
        /// The archive key comes from EmbeddedData.ReadInt64(14216), so every call reaches the same
        /// archive whatever record is passed.
        /// </summary>
        public IKeyedRecord Pull(IKeyedRecord record, System.Threading.CancellationToken cancellationToken)
        {
            return ArchiveServicePull.Invoke(
                GetBin(
                    EmbeddedData.ReadInt64(14216)), record, cancellationToken);
        }

        /// <summary>
        /// Snapshot request: ArchiveServicePull processes the ZipKeyList against a fixed archive
        /// whose key is read from EmbeddedData. The converted list replaces the request list in the
        /// reply; a null payload gives 0RM04O58, as in ProcessCommit.
        /// </summary>
        private byte[] ProcessSnapshot(
            byte[] data, BelteRia.Reference.Compress compress, bool validate, System.Threading.CancellationToken cancellationToken)
        {
            ZipKeyList? request =
                ClusterClientSerial.Get(this).Deserialize<ZipKeyList>(
                    data, compress);
            if (request == null)
                throw new IncidentException(IdentityFactory.Resolve("0RM04O58"), System.Array.Empty<string>());
            ZipKeyList list = request;
            list = ZipKeyListConverter.Convert(ArchiveServicePull.Invoke(
                GetBin(EmbeddedData.ReadInt64(14224)), list, validate, cancellationToken));
            return ClusterClientSerial.Get(this).Serialize(list, compress);
        }

        /// <summary>
        /// Remove request: same ZipKeyRecord decode and HVS2UQCR code as ProcessUpdate, but
        /// WriterHostPush works through the transactor instead of an archive.
        /// </summary>
        private byte[] ProcessRemove(
            byte[] data, BelteRia.Reference.Compress compress, bool validate, System.Threading.CancellationToken cancellationToken)
        {
            ZipKeyRecord? request = ClusterClientSerial.Get(this).Deserialize<ZipKeyRecord>(data, compress);
            if (request == null)
                throw new IncidentException(IdentityFactory.Resolve("HVS2UQCR"), System.Array.Empty<string>());
            ZipKeyRecord record = request;
            record = ZipKeyRecordConverter.Convert(WriterHostPush.Invoke(
                ClusterClientTransactor.Get(this), record, validate, cancellationToken));
            return ClusterClientSerial.Get(this).Serialize(record, compress);
        }

        /// <summary>
        /// Commit request: WriterHostPull processes the ZipKeyList through the transactor, and the
        /// converted list it returns is the reply.
        /// </summary>
        private byte[] ProcessCommit(byte[] data, BelteRia.Reference.Compress compress, bool validate, System.Threading.CancellationToken cancellationToken)
        {
            ZipKeyList? request =
                ClusterClientSerial.Get(this).Deserialize<ZipKeyList>(
                    data, compress);
            if (request == null)
                throw new IncidentException(IdentityFactory.Resolve("0RM04O58"), System.Array.Empty<string>());
            ZipKeyList list = request;
            list = ZipKeyListConverter.Convert(WriterHostPull.Invoke(
                ClusterClientTransactor.Get(this), list, validate, cancellationToken));
            return ClusterClientSerial.Get(this).Serialize(list, compress);
        }

        /// <summary>
        /// Builds a new ContractBundle for the id with an empty descriptor collection, and with a
        /// Track and numbers read from EmbeddedData. WriterHostContract then processes it through
        /// the transactor, and BindingBaseAppend receives the result via ContractBindingContracts. The returned
        /// binding is the one from WriterHostContract, not the freshly built bundle.
        /// </summary>
        public IContractBinding Fetch(BelteRia.Identity.ShortId id, System.Threading.CancellationToken cancellationToken)
        {
            IContractBinding binding = new ContractBundle(IdFormatter.Resolve(id),
                new System.Collections.ObjectModel.Collection<IProgramDescriptor>(), (BelteRia.Reference.Track)EmbeddedData.ReadInt32(14232),
                EmbeddedData.ReadInt32(14236), "IDENTITY");
            binding = WriterHostContract.Invoke(ClusterClientTransactor.Get(this), binding, cancellationToken);
            BindingBaseAppend.Invoke(BinaryCodecContracts.Invoke(
                ClusterClientSerial.Get(this)), ContractBindingContracts.Invoke(binding));
            return binding;
        }

        private byte[] ProcessIdentity(
            byte[] data, BelteRia.Reference.Compress compress, bool validate, System.Threading.CancellationToken cancellationToken)
        {
            // Identity request: the decoded ContractBundle is passed first to WriterHostContract
            // through the transactor, and the rest works on the binding that call returns.
            ContractBundle? request =
                ClusterClientSerial.Get(this).Deserialize<ContractBundle>(
                    data, compress);
            if (request == null)
                throw new IncidentException(IdentityFactory.Resolve("5M3U3WAH"), System.Array.Empty<string>());
            IContractBinding binding = request;
            binding = WriterHostContract.Invoke(ClusterClientTransactor.Get(this), binding, validate, cancellationToken);
            // A Track other than the default from ContractBindingTrack returns the binding at once, with
            // no archive lookup; only a default Track goes on to the key parsing below.
            if (ContractBindingTrack.Invoke(binding) != default(BelteRia.Reference.Track))
                return ClusterClientSerial.Get(this)
                    .Serialize<ContractBundle>(
                        ContractBundleConverter.Convert(binding), compress);
            BelteRia.Identity.ShortId id;
            // If the binding key does not parse as a ShortId, incident MU14U5PA is thrown with the
            // raw key placed in the array from StringArrayFactory, at an index read from
            // EmbeddedData.
            if (!BelteRia.Identity.ShortId.TryParse(ContractBindingProgramId.Invoke(binding),
                    out id))
            {
                BelteRia.Identity.ShortId errorCode = IdentityFactory.Resolve("MU14U5PA");
                string[] arguments = new string[EmbeddedData.ReadInt32(14240)];
                arguments[EmbeddedData.ReadInt32(14244)] = ContractBindingProgramId.Invoke(binding);
                throw new IncidentException(errorCode, arguments);
            }
            // The archive for the parsed key yields a Track through TrackConverter. ContractBindingTrackSetter
            // receives it with the binding before the binding is converted and encoded.
            IArchiveService archive = GetBin(id.Key);
            ContractBindingTrackSetter.Invoke(binding, TrackConverter.Invoke(archive));
            return ClusterClientSerial.Get(this).Serialize<ContractBundle>(
                ContractBundleConverter.Convert(binding), compress);
        }

        /// <summary>
        /// A random ShortId names the incident. IncidentServiceRecord builds the payload from the context,
        /// that id and the exception, with a compress value from EmbeddedData rather than the
        /// caller's, and the payload becomes a single WriteOperation.
        /// </summary>
        public IRecordBinary Compile(IncidentException incident, BelteRia.Reference.Compress compress, System.Threading.CancellationToken cancellationToken)
        {
            BelteRia.Identity.ShortId incidentId = BelteRia.Identity.ShortId.CreateRandom();
            IRecordBinary payload = IncidentServiceRecord.Invoke(this.context, incidentId, incident, System.Array.Empty<IProgramInfo>(),
                (BelteRia.Reference.Compress)EmbeddedData.ReadInt32(14248));
            WriteOperation operation = new WriteOperation(RecordBinaryPcr.Invoke(payload),
                RecordBinaryBinary.Invoke(payload), EmbeddedData.ReadInt32(14252), "IDENTITY");
            string revisionKey = string.Empty;
            // A revision key is set only when IncidentExceptionTransactionId gives a non-null string that differs
            // ordinally from the formatted ShortId.Empty; null or that empty form leave
            // revisionKey empty. A different string that fails to parse throws YE3I5328, passing
            // the original incident along.
            if (IncidentExceptionTransactionId.Invoke(incident) != null && string.CompareOrdinal(
                    IncidentExceptionTransactionId.Invoke(incident),
                    IdFormatter.Resolve(BelteRia.Identity.ShortId.Empty)) !=
                0)
            {
                BelteRia.Identity.ShortId parsedId;
                if (!BelteRia.Identity.ShortId.TryParse(IncidentExceptionTransactionId.Invoke(incident), out parsedId))
                    throw new IncidentException(IdentityFactory.Resolve("YE3I5328"), incident,
                        System.Array.Empty<string>());
                // Formatting the parsed id again through IdFormatter gives the key in the form
                // IdFormatter produces, not the raw incoming string.
                revisionKey = IdFormatter.Resolve(parsedId);
            }

            // The batch holds the one write and no deletes, plus a ContinuumRevision keyed by
            // revisionKey whose Acidity and numbers come from EmbeddedData.
            WriteBatch batch = new(
                new System.Collections.ObjectModel.Collection<BelteRia.Bind.Interfaces.IWrite> { operation },
                new System.Collections.ObjectModel.Collection<BelteRia.Bind.Interfaces.IDelete>(),
                new ContinuumRevision(revisionKey, (BelteRia.Reference.Acidity)EmbeddedData.ReadInt32(14256),
                    EmbeddedData.ReadInt32(14260), "IDENTITY"), EmbeddedData.ReadInt32(14264), "IDENTITY");
            // Only the write and the reply building are guarded; exceptions from IncidentServiceRecord, the
            // revision parse or the batch construction above still reach the caller.
            try
            {
                BelteRia.Bind.Interfaces.IStatistics statistics = Write(batch, cancellationToken);
                // The reply is a PcrRecord holding just the formatted incident id, encoded with
                // the caller's compress setting.
                PcrRecord record = new PcrRecord(
                    IdFormatter.Resolve(incidentId),
                    EmbeddedData.ReadInt32(14268), "IDENTITY");
                byte[] serialized = ClusterClientSerial.Get(this)
                    .Serialize<PcrRecord>(
                        record, compress);
                return new SchemaRequest(IncidentReplyStatus.Get(), serialized,
                    EmbeddedData.ReadInt32(14272), "IDENTITY");
            }
            catch (System.Exception ex)
            {
                // Any exception from the write or encoding becomes an error reply with code
                // P7M90Y2R instead of being thrown, so a failed store still yields an answer.
                return ForwardingHelper.RequestResponse(ClusterClientSerial.Get(this), "P7M90Y2R", ex, compress);
            }
        }

        /// <summary>
        /// Query request: this class's ReadGraph answers the ReadQuery instead of the transactor,
        /// and the IGraph is wrapped as a GraphSource2. Unlike the other handlers it takes no
        /// validate flag, and a null payload gives IT4TW8QI.
        /// </summary>
        private byte[] ProcessQuery(byte[] data, BelteRia.Reference.Compress compress, System.Threading.CancellationToken cancellationToken)
        {
            ReadQuery? request = ClusterClientSerial.Get(this).Deserialize<ReadQuery>(data, compress);
            if (request == null)
                throw new IncidentException(IdentityFactory.Resolve("IT4TW8QI"), System.Array.Empty<string>());
            ReadQuery query = request;
            BelteRia.Bind.Interfaces.IGraph graph = this.Read(query, cancellationToken);
            return ClusterClientSerial.Get(this).Serialize<GraphSource2>(
                GraphWrapper.Convert(graph), compress);
        }
    }
}
