/*
 * Packs file entries into one revision archive and stores or fetches revision archives, either in
 * a per-program folder on disk or through a remote service. The constructor used fixes the mode.
 * The folder constructor binds the four pull and push delegates to the local variants, and the
 * service constructor binds them to the remote variants. The key-only constructor binds none, so
 * every Pull or Push then throws an incident. The public Pull and Push methods only dispatch
 * through these delegates and turn a null result into an incident. Local storage finds a root
 * folder for each program key through a cache and keeps each revision as a .data file named from
 * its revision, transition and optional index.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Threading;
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger;

/// <summary>
/// This component represents a data bind for archive files.
/// </summary>
public sealed partial class SyncPackage : IArchiveService, IComparable, IComparable<IArchiveService>
{
	/// <summary>
	/// Partition list handed to the folder constructor; the other constructors set it to an empty
	/// array.
	/// </summary>
	private IEnumerable<IPartitionInfo> zips;

	/// <summary>
	/// The four handlers are set once by a constructor to the local or remote variants; the
	/// key-only constructor leaves them null.
	/// </summary>
	private readonly PullHandler? pullHandler;

	private readonly PullForwardedHandler? pullForwardedHandler;

	private readonly PushHandler? pushHandler;

	private readonly PushForwardedHandler? pushForwardedHandler;

	/// <summary>
	/// Set only by the service constructor, so it is null in folder mode.
	/// </summary>
	private readonly ISerialProvider? serialProvider;

	/// <summary>
	/// Chooses POST instead of PUT for every remote send.
	/// </summary>
	private readonly bool usePost;

	private readonly ShortId programId;

	/// <summary>
	/// Set only by the folder constructor, and only when the program key equals one embedded value;
	/// ResolveRoot uses it for keys outside its fixed list.
	/// </summary>
	private readonly string? alternateRoot;

	private readonly ShortId configurationId;

	private readonly string writePath;

	private readonly Track track;

	/// <summary>
	/// Filled lazily by ResolveRoot; an entry never goes stale, because the fields it is derived
	/// from are readonly.
	/// </summary>
	private readonly Dictionary<long, string> rootCache = new Dictionary<long, string>();

	/// <summary>
	/// The Program Key.
	/// </summary>
	public long ProgramKey => programId.Key;

	/// <summary>
	/// The Configuration Id.
	/// </summary>
	public ShortId ConfigurationId => configurationId;

	/// <inheritdoc />
	public string WritePath => writePath;

	/// <inheritdoc />
	public Track Track => track;

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="programKey">The Program Key.</param>
	public SyncPackage(long programKey)
	{
		// No folder or service is bound here, so Zip and UnZip are the only members that work with
		// this instance.
		writePath = string.Empty;
		if (!ShortId.TryParse(programKey, out programId))
		{
			throw new IncidentException((ShortId)"UKYLFVQJ", Array.Empty<string>());
		}
		zips = Array.Empty<IPartitionInfo>();
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="programKey">The Id.</param>
	/// <param name="configurationId">The Id of the configuration.</param>
	/// <param name="writePath">The look up file path.</param>
	public SyncPackage(ShortId programKey, ShortId configurationId, string writePath, Track track, IEnumerable<IPartitionInfo> zips)
	{
		// Only the base folder is checked here; each push and pull also checks its program
		// subfolder.
		if (!Directory.Exists(writePath))
		{
			throw new IncidentException((ShortId)"F0TW0849", Array.Empty<string>());
		}
		programId = programKey;
		this.configurationId = configurationId;
		this.writePath = writePath;
		this.track = track;
		this.zips = zips;
		var key = ProgramKey;
		// Cuts a span from the write path, starting that many characters from its end;
		// string.Remove throws ArgumentOutOfRangeException if the start is negative or the span
		// runs past the end.
		if (key.CompareTo(EmbeddedData.ReadInt64(15344)) == 0)
		{
			alternateRoot = writePath.Remove(
				writePath.Length - EmbeddedData.ReadInt32(15352),
				EmbeddedData.ReadInt32(15356));
		}
		// The forwarded overloads are bound to local variants that ignore the flag.
		pullHandler = PullLocal;
		pullForwardedHandler = PullLocal;
		pushHandler = PushLocal;
		pushForwardedHandler = PushLocal;
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="serialProvider">The remote service.</param>
	/// <param name="programKey">The Id.</param>
	/// <param name="track">The track.</param>
	/// <param name="usePost">Whether requests are sent with POST.</param>
	public SyncPackage(ISerialProvider serialProvider, ShortId programKey, Track track, bool usePost)
	{
		this.serialProvider = serialProvider;
		writePath = string.Empty;
		programId = programKey;
		this.track = track;
		zips = Array.Empty<IPartitionInfo>();
		// Remote variants send through serialProvider; the forwarded ones refuse forwarded
		// requests.
		pullHandler = PullRemote;
		pullForwardedHandler = PullRemote;
		pushHandler = PushRemote;
		pushForwardedHandler = PushRemote;
		this.usePost = usePost;
	}

	/// <inheritdoc />
	public IEnumerable<IFileContent> UnZip(ZipKey zipKey)
	{
		// Inverse of Zip: reads the archive bytes back into file entries.
		return ZipArchives.ReadArchiveBytes(zipKey.Zip);
	}

	/// <inheritdoc />
	public IProgramKeyed Zip(
		long programKey,
		long revisionKey,
		long transitionKey,
		IEnumerable<IEntrantRecord> contains)
	{
		// An archive can only be built for the program this instance was created with.
		if (programKey.CompareTo(ProgramKey) != 0)
		{
			throw new IncidentException((ShortId)"EOUNJ26X", Array.Empty<string>());
		}

		if (!ShortId.TryParse(revisionKey, out var revisionId))
		{
			throw new IncidentException((ShortId)"I06ECD42", Array.Empty<string>());
		}

		var files = new Collection<IFileContent>();
		foreach (IEntrantRecord fileInformation in contains)
		{
			// Every entry's key must parse, even for CONFIG and TRANSITION entries, whose names do
			// not use it.
			if (!ShortId.TryParse(fileInformation.DiscriminatorKey, out var fileKey))
			{
				throw new IncidentException((ShortId)"Y01SW5W6", Array.Empty<string>());
			}

			// A nonzero index becomes a dash and at least three digits: 7 gives "-007", 1234 gives
			// "-1234". An index of 0 adds nothing, so a CONTENT entry is named like
			// "{program}-{file}-{revision}-007.content".
			var text = fileInformation.Ordinal != 0
				? $"-{fileInformation.Ordinal:000}"
				: string.Empty;
			string text2;
			switch (fileInformation.Extension)
			{
				// CONFIG and TRANSITION names carry no file key or index, so two such entries in
				// one call get the same name.
				case Extension.Meta:
					text2 = $"{programId}-{revisionId}.meta";
					break;
				case Extension.Content:
					text2 = $"{programId}-{fileKey}-{revisionId}{text}.content";
					break;
				case Extension.Txn:
					text2 = $"{programId}-{revisionId}.txn";
					break;
				case Extension.Txf:
					text2 = $"{programId}-{fileKey}-{revisionId}{text}.txf";
					break;
				default:
					throw new IncidentException((ShortId)"QCSA701G", Array.Empty<string>());
			}

			files.Add(
				(IFileContent)new ArchiveFile(
					text2,
					fileInformation.Entrant));
		}

		// The archive holds all entries in input order; the revision record gets no index (null)
		// and is wrapped with the program key.
		return new ZipKeyRecord(
			programKey,
			new RevisionRecord(
				revisionKey,
				transitionKey,
				null,
				ZipArchives.ToArchiveBytes(files),
				EmbeddedData.ReadInt32(15124),
				"IDENTITY"),
			EmbeddedData.ReadInt32(15128),
			"IDENTITY");
	}

	/// <inheritdoc />
	public IKeyedRecord Pull(IKeyedRecord pullApi, CancellationToken cancellationToken)
	{
		// A missing handler and a null result both end in the same incident.
		var handler = pullHandler;
		var iPull = handler?.Invoke(pullApi, cancellationToken);
		return iPull ?? throw new IncidentException((ShortId)"LK167KC3", Array.Empty<string>());
	}

	/// <inheritdoc />
	public IKeyedRecord Pull(IKeyedRecord pullApi, bool forwarded, CancellationToken cancellationToken)
	{
		var handler = pullForwardedHandler;
		var iPull = handler?.Invoke(pullApi, forwarded, cancellationToken);
		return iPull ?? throw new IncidentException((ShortId)"QVL09XKW", Array.Empty<string>());
	}

	/// <inheritdoc />
	public IProgramKeyed Push(IProgramKeyed pushApi, CancellationToken cancellationToken)
	{
		var handler = pushHandler;
		var iCompress = handler?.Invoke(pushApi, cancellationToken);
		return iCompress ?? throw new IncidentException((ShortId)"DKOTUV6A", Array.Empty<string>());
	}

	/// <inheritdoc />
	public IProgramKeyed Push(IProgramKeyed pushApi, bool forwarded, CancellationToken cancellationToken)
	{
		var handler = pushForwardedHandler;
		var iCompress = handler?.Invoke(pushApi, forwarded, cancellationToken);
		return iCompress ?? throw new IncidentException((ShortId)"HTERZDFC", Array.Empty<string>());
	}

	/// <param name="pullApi">The requesting <see cref="IKeyedRecord"/>.</param>
	/// <returns>A <see cref="IKeyedRecord"/>.</returns>
	private IKeyedRecord PullLocal(IKeyedRecord pullApi, CancellationToken cancellationToken)
	{
		// The program key must parse, because its text form names the program subfolder under the
		// resolved root.
		if (!ShortId.TryParse(pullApi.ProgramKey, out var programKey))
		{
			throw new IncidentException((ShortId)"8WSH845E", Array.Empty<string>());
		}

		var path = Path.Combine(
			ResolveRoot(programKey),
			(string)programKey);
		// The subfolder is never created here; a missing one raises an incident carrying the path
		// and the key.
		if (!Directory.Exists(path))
		{
			throw new IncidentException(
				(ShortId)"K1LWV6SF",
				new string[] { path, programKey.ToString(CultureInfo.InvariantCulture) });
		}

		// Fills each request's Content in place and returns the same object. File names must match
		// PushLocal's, so revision R, transition T and index 2 read "R-T-2.data".
		foreach (var pullRequest in pullApi.Collection)
		{
			if (!ShortId.TryParse(pullRequest.RevisionKey, out var revisionId))
			{
				throw new IncidentException((ShortId)"GYV9NU1S", Array.Empty<string>());
			}

			if (!ShortId.TryParse(pullRequest.TransitionKey, out var transitionId))
			{
				throw new IncidentException((ShortId)"TM756J32", Array.Empty<string>());
			}

			// Index is checked for null here, while Zip checks for 0; an index of 0 still adds a
			// "-0" suffix.
			string fileName = pullRequest.Alias != null
				? $"{revisionId}-{transitionId}-{pullRequest.Alias}.data"
				: $"{revisionId}-{transitionId}.data";

			pullRequest.Zip = ZipArchives.LoadBytes(Path.Combine(path, fileName));
		}

		return pullApi;
	}

	/// <param name="pullApi">The requesting <see cref="IKeyedRecord"/>.</param>
	/// <returns>A <see cref="IKeyedRecord"/>.</returns>
	private IKeyedRecord PullLocal(
		IKeyedRecord pullApi,
		bool forwarded,
		CancellationToken cancellationToken
	)
	{
		// The forwarded flag has no effect in local mode.
		return PullLocal(pullApi, cancellationToken);
	}

	/// <param name="pullApi">The requesting <see cref="IKeyedRecord"/>.</param>
	/// <returns>A <see cref="IKeyedRecord"/>.</returns>
	private IKeyedRecord PullRemote(IKeyedRecord pullApi, CancellationToken cancellationToken)
	{
		// Sends the whole list as one request, Brotli-compressed. The forwarded overload differs
		// only in passing false as the fourth argument and in refusing forwarded requests.
		var uriType = usePost
			? Methods.POST
			: Methods.PUT;
		// The cast throws InvalidCastException if pullApi is not a ZipKeyList.
		var pull = ForwardingHelper.Forward<ZipKeyList, ZipKeyList>(
			serialProvider,
			(ZipKeyList)pullApi,
			(int)uriType,
			true,
			null,
			null,
			Compress.BROTLI_BEST,
			cancellationToken);
		return pull ?? throw new IncidentException((ShortId)"QJAQRDMS", Array.Empty<string>());
	}

	/// <param name="pullApi">The requesting <see cref="IKeyedRecord"/>.</param>
	/// <returns>A <see cref="IKeyedRecord"/>.</returns>
	private IKeyedRecord PullRemote(
		IKeyedRecord pullApi,
		bool forwarded,
		CancellationToken cancellationToken
	)
	{
		// Forwarded requests are rejected before anything is sent.
		if (forwarded)
		{
			throw new IncidentException((ShortId)"V4M28B8S", Array.Empty<string>());
		}

		var uriType = usePost
			? Methods.POST
			: Methods.PUT;
		var pull = ForwardingHelper.Forward<ZipKeyList, ZipKeyList>(
			serialProvider,
			(ZipKeyList)pullApi,
			(int)uriType,
			false,
			null,
			null,
			Compress.BROTLI_BEST,
			cancellationToken);
		return pull ?? throw new IncidentException((ShortId)"HR5DYAK2", Array.Empty<string>());
	}

	/// <param name="pushApi">The requesting <see cref="IProgramKeyed"/>.</param>
	/// <returns>A <see cref="IProgramKeyed"/>.</returns>
	private IProgramKeyed PushLocal(IProgramKeyed pushApi, CancellationToken cancellationToken)
	{
		// Each key must parse, and a failure reports the raw value in the incident.
		if (!ShortId.TryParse(pushApi.ProgramKey, out var programKey))
		{
			throw new IncidentException(
				(ShortId)"XTQFOQAH",
				new string[] { pushApi.ProgramKey.ToString() });
		}

		if (!ShortId.TryParse(pushApi.ZipKey.RevisionKey, out var revisionKey))
		{
			throw new IncidentException(
				(ShortId)"54YKPHJY",
				new string[] { pushApi.ZipKey.RevisionKey.ToString() });
		}

		if (!ShortId.TryParse(pushApi.ZipKey.TransitionKey, out var transitionKey))
		{
			throw new IncidentException(
				(ShortId)"1ME0L7DA",
				new string[] { pushApi.ZipKey.TransitionKey.ToString() });
		}

		var text = Path.Combine(
			ResolveRoot(programKey),
			(string)programKey);
		// As in PullLocal, the program subfolder must already exist.
		if (!Directory.Exists(text))
		{
			throw new IncidentException(
				(ShortId)"CO3CBI38",
				new string[] { text });
		}

		string fileName = pushApi.ZipKey.Alias != null
			? $"{revisionKey}-{transitionKey}-{pushApi.ZipKey.Alias}.data"
			: $"{revisionKey}-{transitionKey}.data";

		// Content is cleared after saving, so the returned record, which is the caller's own
		// object, carries only keys.
		ZipArchives.SaveBytes(Path.Combine(text, fileName), pushApi.ZipKey.Zip);
		pushApi.ZipKey.Zip = Array.Empty<byte>();
		return pushApi;
	}

	/// <param name="pushApi">The requesting <see cref="IProgramKeyed"/>.</param>
	/// <returns>A <see cref="IProgramKeyed"/>.</returns>
	private IProgramKeyed PushLocal(
		IProgramKeyed pushApi,
		bool forwarded,
		CancellationToken cancellationToken
	)
	{
		return PushLocal(pushApi, cancellationToken);
	}

	/// <param name="pushApi">The requesting <see cref="IProgramKeyed"/>.</param>
	/// <returns>A <see cref="IProgramKeyed"/>.</returns>
	private IProgramKeyed PushRemote(IProgramKeyed pushApi, CancellationToken cancellationToken)
	{
		if (serialProvider == null)
		{
			throw new IncidentException((ShortId)"KVLUG409", Array.Empty<string>());
		}

		// Same request as PullRemote but with a single record; the cast throws
		// InvalidCastException if pushApi is not a ZipKeyRecord.
		var uriType = usePost
			? Methods.POST
			: Methods.PUT;
		var compress = ForwardingHelper.Forward<ZipKeyRecord, ZipKeyRecord>(
			serialProvider,
			(ZipKeyRecord)pushApi,
			(int)uriType,
			true,
			null,
			null,
			Compress.BROTLI_BEST,
			cancellationToken);
		return compress ?? throw new IncidentException((ShortId)"EP1M0F1D", Array.Empty<string>());
	}

	/// <param name="pushApi">The requesting <see cref="IProgramKeyed"/>.</param>
	/// <returns>A <see cref="IProgramKeyed"/>.</returns>
	private IProgramKeyed PushRemote(
		IProgramKeyed pushApi,
		bool forwarded,
		CancellationToken cancellationToken
	)
	{
		// Forwarded pushes are rejected before anything is sent.
		if (forwarded)
		{
			throw new IncidentException((ShortId)"Y7BYVZTZ", Array.Empty<string>());
		}

		var uriType = usePost
			? Methods.POST
			: Methods.PUT;
		var compress = ForwardingHelper.Forward<ZipKeyRecord, ZipKeyRecord>(
			serialProvider,
			(ZipKeyRecord)pushApi,
			(int)uriType,
			false,
			null,
			null,
			Compress.BROTLI_BEST,
			cancellationToken);
		return compress ?? throw new IncidentException((ShortId)"PJ45HBAG", Array.Empty<string>());
	}

	/// <param name="programKey">The key of the configuration.</param>
	/// <returns>A clean path to the configuration files.</returns>
	private string ResolveRoot(ShortId programKey)
	{
		// Cached roots are returned first; each key is resolved at most once for each instance.
		var key = programKey.Key;
		if (rootCache.TryGetValue(key, out var text))
		{
			return text;
		}

		// Keys equal to one of seven embedded values always use WritePath. Other keys use
		// alternateRoot when it is set, so without it every key resolves to WritePath.
		text = key.CompareTo(EmbeddedData.ReadInt64(15272)) == 0 || key.CompareTo(EmbeddedData.ReadInt64(15280)) == 0
		       || key.CompareTo(EmbeddedData.ReadInt64(15288)) == 0 || key.CompareTo(EmbeddedData.ReadInt64(15296)) == 0
		       || key.CompareTo(EmbeddedData.ReadInt64(15304)) == 0 || key.CompareTo(EmbeddedData.ReadInt64(15312)) == 0
		       || key.CompareTo(EmbeddedData.ReadInt64(15320)) == 0
			? WritePath
			: alternateRoot ?? WritePath;

		// TryAdd keeps any entry already present.
		rootCache.TryAdd(key, text);
		return text;
	}

	/// <summary>
	/// These delegate signatures match the private local and remote variants, so one field can hold
	/// either mode.
	/// </summary>
	private delegate IKeyedRecord PullHandler(IKeyedRecord pullApi, CancellationToken cancellationToken);

	private delegate IProgramKeyed PushHandler(IProgramKeyed pushApi, CancellationToken cancellationToken);

	private delegate IProgramKeyed PushForwardedHandler(IProgramKeyed pushApi, bool forwarded, CancellationToken cancellationToken);

	private delegate IKeyedRecord PullForwardedHandler(IKeyedRecord pullApi, bool forwarded, CancellationToken cancellationToken);
}
