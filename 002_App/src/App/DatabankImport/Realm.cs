/*
 * Holds per-project settings and exports a model's schema and entity content as byte chunks, then
 * packs them into one archive file. ExportModel starts a background task for the schema when the
 * model is schema bound, and one per non-null entity when it is content bound. It waits for all of
 * them and returns their results in start order. Each task runs RunModelExport or RunEntityExport,
 * which may encrypt each buffer before wrapping it in an ExportChunk. WriteModelArchive names
 * every buffer by extension and index and hands the collection to Sink.Sync.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using BelteRia;
using BelteRia.Client;
using BelteRia.Domain;
using BelteRia.Domain.Interfaces;
using BelteRia.Identity;
using BelteRia.Interchange.Classes;
using BelteRia.Interchange.Interfaces;
using BelteRia.Reference;

namespace App.DatabankImport
{
    /// <summary>
    /// Realm is exposed as the mapped name and RealmPath as the mapped location. Models starts
    /// empty, and Clear empties it but leaves every other property as set.
    /// </summary>
    public sealed class ProjectSettings : IMapped
    {
        /// <summary>
        /// Creates settings for the given database
        /// </summary>
        public ProjectSettings(string database)
        {
            Database = database;
            Models = new Collection<IModel>();
        }

        /// <summary>
        /// Default SQL database on server
        /// </summary>
        public string Database { get; private set; }

        public Collection<IModel> Models { get; }

        string IMapped.Name => Realm;

        string IMapped.Location { get => RealmPath; set => RealmPath = value; }

        public string RealmId { get; set; } = null!;

        public string Realm { get; set; } = null!;

        public string RealmPath { get; set; } = null!;

        public string RealmHost { get; set; } = null!;

        public ushort? Port { get; set; }

        public bool CsMeta { get; set; } = false!;

        public bool CsContent { get; set; } = false!;

        public string Culture { get; set; } = null!;

        public Uri RunHostExe { get; set; } = null!;

        public ushort? RunHostPort { get; set; }

        public string Language { get; set; } = null!;

        public Uri CodePath { get; set; } = null!;

        public bool Demo { get; set; } = false;

        public bool Docker { get; set; } = false;

        public void Clear()
        {
            Models.Clear();
        }

        /// <summary>
        /// Returns true only when the identifier parses as an Id8, with replacementId set to the
        /// parsed value's string form. On failure it returns false and replacementId still equals
        /// the input.
        /// </summary>
        public bool WillParse(string identifier, out string replacementId)
        {
            replacementId = identifier;

            // Is the identifier an Id8
            Id8 id8;
            if (!Id8.TryParse(identifier, out id8!))
            {
                return false;
            }

            replacementId = id8.ToString();
            return true;
        }

        public override string ToString() => this.CurrentIdentity();
    }

    public static class ModelExporter
    {
        public static IEnumerable<IEntityRecord> ExportModel(DataBankMapper forge, IModel? model, int schemaNum, bool security, Chat chat, CancellationToken ct)
        {
            if (model == null)
            {
                // With no model the result is one empty LBD chunk rather than an empty sequence,
                // so callers always get at least one record.
                return new IEntityRecord[] { new ExportChunk(Array.Empty<byte[]>(), BelteRia.Reference.Extension.LBD) };
            }

            List<Task<IEntityRecord>> tasks = new List<Task<IEntityRecord>>();
            if (model.IsSchemaBound())
            {
                tasks.Add(
                    Task<IEntityRecord>.Factory.StartNew(RunModelExport, new ExportContext(forge, model, security, ct), ct)
                );
            }

            if (model.IsContentBound())
            {
                foreach (var entity in model.Entities)
                {
                    if (entity is null)
                        continue;

                    tasks.Add(
                        Task<IEntityRecord>.Factory.StartNew(RunEntityExport,
                            new EntityExportState(forge, Id8.From(model.Namespace()), Id8.From(model.TypeName()), model.Culture(), entity, schemaNum, security, chat, ct), ct)
                    );
                }
            }

            // Reports tasks.Count + 1 to the chat before waiting. For example, a schema-bound,
            // content-bound model with three entities starts four tasks and reports five.
            chat.ProcessorsChanging(null, new AquariumEventArgs(tasks.Count + 1));

            // Blocks until every task ends; if any task is cancelled or faults, WaitAll throws and
            // no chunks are returned.
            Task.WaitAll(tasks.ToArray());

            var chunks = new IEntityRecord[tasks.Count];

            // Results are copied in the order the tasks were added, so the schema chunk, when
            // present, comes first.
            for (var i = 0; i < tasks.Count; i++)
            {
                chunks[i] = tasks[i].Result;
            }

            return chunks;
        }

        public static string WriteModelArchive(string root, Id8 id, string cultureName, Id8 spaceId, IEnumerable<IEntityRecord> chunks)
        {
            // Each model id gets its own directory under root, created if missing.
            var path = $"{root}{Path.DirectorySeparatorChar}{id}";
            if (!Directory.Exists(path))
            {
                var info = Directory.CreateDirectory(path);
            }

            var cn = Id8.New();
            // When cultureName differs from spaceId's text, a fresh Id8 is prefixed, so repeated
            // calls give distinct file names. For example, space S and culture "en" give "S-<new
            // id>-en"; when the two are equal, the name is just "S-S".
            var mod = string.Compare(cultureName, spaceId.ToString()) != 0 ? $"{cn}-{cultureName}" : cultureName;

            var next = $"{spaceId}-{mod}";

            var filepath = path + $"{Path.DirectorySeparatorChar}{next}.data";

            var snk = new Collection<ArchiveEntry>();
            foreach (var chunk in chunks)
            {
                // index restarts at zero for each chunk and is printed as three digits, so an
                // entity's second buffer ends in -001.content.
                var index = 0;
                foreach (var buf in chunk.Data)
                {
                    // Only Meta, Content and Txn chunks can be archived; any other extension
                    // throws, including the LBD chunk ExportModel returns for a null model.
                    var extr = chunk.Extension switch
                    {
                        BelteRia.Reference.Extension.Meta => $"{id}-{spaceId}.meta",
                        BelteRia.Reference.Extension.Content => $"{id}-{chunk.EntityId}-{spaceId}-{index:000}.content",
                        BelteRia.Reference.Extension.Txn => $"{id}-{chunk.EntityId}-{spaceId}-{index:000}.txn",
                        _ => throw new StateBoundaryException(Id8.From("QCSA701G"))
                    };

                    snk.Add(new ContentFile(extr, buf));
                    index += 1;
                }
            }
            
            // All entries are written together to next.data inside the model directory, and next
            // is returned so the caller can find it.
            Sink.Sync(filepath, snk);

            return next;
        }

        internal static IEntityRecord RunModelExport(object? o)
        {
            if (o is null)
            {
                return new ExportChunk(Array.Empty<byte[]>(), BelteRia.Reference.Extension.Meta);
            }

            // The state must be an ExportContext; any other type fails this cast with
            // InvalidCastException.
            var shuttle = (ExportContext)o;
            var f = shuttle.Map;
            var m = shuttle.Model;
            var n = shuttle.Encrypt;
            var ct = shuttle.Cancel;

            var bytes = new byte[4];
            var buf = n
                ? Cryptography.SelectMode(Cryptography.Mode.Aes256Cbc).Encrypt(f.GetSchemaBuf(m, !n, ct), bytes, bytes)
                : f.GetSchemaBuf(m, !n, ct);
            // The schema always yields exactly one buffer, wrapped as a Meta chunk.
            var bufs = new byte[][] { buf };

            return new ExportChunk(bufs, BelteRia.Reference.Extension.Meta);
        }

        internal static IEntityRecord RunEntityExport(object? o)
        {
            if (o is null)
            {
                return new ExportChunk(Array.Empty<byte[]>(), BelteRia.Reference.Extension.LBD);
            }

            var shuttle = (EntityExportState)o;
            var f = shuttle.Forge;
            var n = shuttle.Ns;
            var t = shuttle.Tn;
            var m = shuttle.Culture;
            var e = shuttle.Entity;
            var u = shuttle.SchemaNum;
            var p = shuttle.Security;
            var c = shuttle.Chat;
            var ct = shuttle.Cancel;

            var bytes = new byte[4];
            // Buf may return several buffers for one entity. Each is encrypted separately when
            // security is set, and their order is kept.
            var es = f.Buf(n, t, m, e, u, ct);
            var bufs = new Collection<byte[]>();

            foreach (var buf in es)
            {
                bufs.Add(p ? Cryptography.SelectMode(Cryptography.Mode.Aes256Cbc).Encrypt(buf, bytes, bytes) : buf);
            }

            // Signals the chat once per finished entity, with default event args.
            c.ProcessorsChanging(null, new AquariumEventArgs());

            // The entity's name, converted with Id8.From, is given to the chunk as its id
            // alongside the buffers.
            return new ExportChunk(Id8.From(e.Name), bufs, BelteRia.Reference.Extension.Content);
        }
    }
}
