/*
 * Builds a code package for a binder, either as an in-memory zip of generated C# sources or by
 * passing the request to a serial provider. The constructor that is used decides which path `Bind`
 * takes, by storing `BuildFromRelay` or `BuildFromSerial` as the builder delegate. The relay path
 * resolves a program entry and checks the language version. For each document it writes one class
 * file and one interface file to the archive, and then wraps the archive bytes in an `ICode`.
 * Binders are ordered by the key of their id.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading;
using BelteRia.Bind;
using BelteRia.Bind.Interfaces;
using BelteRia.Distribution.Interfaces;
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger;

public sealed class CodeBundle : IProgramBinder, IComparable, IComparable<IProgramBinder> {
    /// <summary>
    /// Set only by the two constructors that take a service. With the id-only constructor it stays
    /// null, so `Bind` on that instance always throws.
    /// </summary>
    private readonly CodeBundle.CodeBuilder? builder;

    private readonly IRelayService? relayService;

    private readonly ISerialProvider? serialProvider;

    private readonly ShortId programId;

    public CodeBundle(ShortId a) => this.programId = a;

    public CodeBundle(ShortId a, IRelayService b) {
        this.programId = a;
        this.builder = new CodeBundle.CodeBuilder(this.BuildFromRelay);
        this.relayService = b;
    }

    public CodeBundle(ISerialProvider a, ShortId b) {
        this.programId = b;
        this.builder = new CodeBundle.CodeBuilder(this.BuildFromSerial);
        this.serialProvider = a;
    }

    public ShortId ProgramId => this.programId;

    /// <summary>
    /// Runs whichever builder the constructor stored. A null builder or a null result both end in
    /// the same `IncidentException`, so callers never receive null.
    /// </summary>
    public ICode Bind(ICodeApi codeApi, bool forwarded, CancellationToken cancellationToken) {
        CodeBundle.CodeBuilder? builder = this.builder;
        ICode? result = null;
        if (builder != null)
            result = CodeBuilderInvoker.Invoke(builder, codeApi, forwarded, cancellationToken);
        ICode? code = result;
        if (code == null)
            throw new IncidentException(IdentityFactory.Create("WD1HUGAF"), Array.Empty<string>());
        return code;
    }

    private ICode BuildFromRelay(ICodeApi codeApi, bool forwarded, CancellationToken cancellationToken) {
        IRelayService? relayService = this.relayService;
        IProgramEntry? resolved = null;
        if (relayService != null)
            resolved = relayService.Resolve(CodeBundleProgramId.Call(this), CodeApiTransactionId.Invoke(codeApi));
        if (resolved == null)
            throw new IncidentException(IdentityFactory.Create("G0ZTP8WN"), Array.Empty<string>());
        IProgramEntry entry = resolved;
        LanguageVersion result;
        // The badge text from `codeApi` must parse as a `LanguageVersion`. If it does not, the
        // unparsed text is placed in the exception's arguments array at an embedded index.
        if (!Enum.TryParse<LanguageVersion>(CodeApiLanguage.Invoke(codeApi), EmbeddedData.ReadInt32(16116) != 0, out result)) {
            ShortId errorId = IdentityFactory.Create("3YCNB28O");
            string[] arguments = new string[EmbeddedData.ReadInt32(16120)];
            arguments[EmbeddedData.ReadInt32(16124)] = CodeApiLanguage.Invoke(codeApi);
            throw new IncidentException(errorId, arguments);
        }
        // These stay empty when no document passes the marker check. When several documents pass,
        // the last one seen sets both values.
        string primaryName = string.Empty;
        string primaryDetail = string.Empty;
        using (MemoryStream memoryStream = new MemoryStream()) {
            using (ZipArchive archive = new ZipArchive(memoryStream, (ZipArchiveMode)EmbeddedData.ReadInt32(16128), EmbeddedData.ReadInt32(16132) != 0)) {
                // Every document is written to the archive, whether or not it passes the marker
                // check. The `finally` block disposes the enumerator even when `WriteSources`
                // throws partway through.
                IEnumerator<IDocumentIndex> enumerator = entry.Entries.GetEnumerator();
                try {
                    while (enumerator.MoveNext()) {
                        IDocumentIndex index = enumerator.Current;
                        if (GraphNodePrincipal.Invoke(DocumentIndexElementCache.Invoke(index))) {
                            primaryName = NodeNameReader.Invoke(DocumentIndexElementCache.Invoke(index).BuildSnapshot());
                            primaryDetail = GraphNodeFormal.Invoke(DocumentIndexElementCache.Invoke(index));
                        }
                        WriteSources(archive, CodeBundleProgramId.Call(this), DocumentIndexElementCache.Invoke(index).BuildSnapshot(), result, CodeApiForwarded.Invoke(codeApi));
                    }
                }
                finally {
                    if (enumerator != null)
                        enumerator.Dispose();
                }
            }
            // The bytes are read only after the archive's `using` block has closed, so anything
            // the archive writes when it is disposed is included in the array.
            return CodeFactory.Call(memoryStream.ToArray(), primaryName, primaryDetail, EmbeddedData.ReadInt32(16136), "IDENTITY");
        }
    }

    /// <summary>
    /// A request with `forwarded` set is rejected here rather than sent on again. A null provider
    /// is reported with its own incident id.
    /// </summary>
    private ICode BuildFromSerial(ICodeApi codeApi, bool forwarded, CancellationToken cancellationToken) {
        if (forwarded)
            throw new IncidentException(IdentityFactory.Create("Q81PFLGV"), Array.Empty<string>());
        if (this.serialProvider == null)
            throw new IncidentException(IdentityFactory.Create("PB0E6RJY"), Array.Empty<string>());
        // The `codeApi` is converted before it is handed to the provider. A null reply becomes an
        // incident instead of being returned.
        return ForwardingHelper.Forward<CodeApi, Code>(this.serialProvider, CodeApiConverter.Convert(codeApi), EmbeddedData.ReadInt32(16140), EmbeddedData.ReadInt32(16144) != 0, null, null, (Compress)EmbeddedData.ReadInt32(16148), cancellationToken) ?? throw new IncidentException(IdentityFactory.Create("VC93O7A1"), Array.Empty<string>());
    }

    private static void WriteSources(
      ZipArchive zipArchive,
      ShortId programId,
      IDocumentNode dataLayer,
      LanguageVersion languageVersion,
      bool forwarded)
    {
      string str1;
      string str2;
      // Only a version equal to the second embedded value, and not equal to the first, gets past
      // this check. Every other version throws before anything is written.
      if ((byte) languageVersion == EmbeddedData.ReadInt32(16152) || (byte) languageVersion != EmbeddedData.ReadInt32(16156))
        throw new ArgumentOutOfRangeException("language", languageVersion, "Language not supported");
      // The hash combines the program id with two keys read from the node. The emitted class and
      // the node's identity therefore depend on all three.
      int hash = ByteHelper.Combine(IdentityConverter.Create(programId), new ShortId(DocumentNodeClassId.Invoke(dataLayer)).Key, new ShortId(DocumentNodeTransactionId.Invoke(dataLayer)).Key);
      str1 = new CSharpEmitter().EmitClass(NodeNameReader.Invoke(dataLayer), hash, DocumentNodePrincipal.Invoke(dataLayer), DocumentNodeAttributes.Invoke(dataLayer), NodeFlagsReader.Invoke(dataLayer), forwarded);
      str2 = new CSharpEmitter().EmitInterface(NodeNameReader.Invoke(dataLayer), DocumentNodePrincipal.Invoke(dataLayer), DocumentNodeAttributes.Invoke(dataLayer), NodeFlagsReader.Invoke(dataLayer), forwarded);
      // Entry names are built from the same node value for both files. For a value `Order`, the
      // class is written to `Classes\Order.cs` and the interface to `Interfaces\IOrder.cs`.
      using (StreamWriter streamWriter = new StreamWriter(zipArchive.CreateEntry(string.Concat("Classes\\", DocumentNodePrincipal.Invoke(dataLayer), ".cs")).Open()))
        streamWriter.Write(str1);
      using (StreamWriter streamWriter = new StreamWriter(zipArchive.CreateEntry(string.Concat("Interfaces\\I", DocumentNodePrincipal.Invoke(dataLayer), ".cs")).Open()))
        streamWriter.Write(str2);
    }

    /// <summary>
    /// Null is handled before the cast and returns an embedded constant. Any object that does not
    /// convert to `IProgramBinder` throws instead of being ordered.
    /// </summary>
    public int CompareTo(object? value)
    {
      if (value == null)
        return EmbeddedData.ReadInt32(16160);
      IProgramBinder? schema = BinderCaster.Cast(value);
      return schema != null ? CodeBundleCompareTo.Call(this, schema) : throw new ArgumentException("Argument must implement ISchema");
    }

    public int CompareTo(IProgramBinder? other)
    {
      // Non-null binders are ordered by comparing the keys of their ids, so binders that share a
      // key compare as equal.
      return other == null ? EmbeddedData.ReadInt32(16164) : CodeBundleProgramId.Call(this).Key.CompareTo(ProgramBinderProgramId.Invoke(other).Key);
    }

    /// <summary>
    /// Shared signature of `BuildFromRelay` and `BuildFromSerial`, which lets `Bind` call either
    /// one without knowing which constructor ran.
    /// </summary>
    private delegate ICode CodeBuilder(
      ICodeApi codeApi,
      bool forwarded,
      CancellationToken cancellationToken);
}
