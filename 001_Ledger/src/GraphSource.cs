/*
 * Supplies a program's graph in one of two ways, chosen by the constructor. The reader constructor
 * binds both callbacks to the local path, which decodes a descriptor, parses three ids from it and
 * runs a loader on a background task that the caller can cancel. The registry constructor binds
 * both callbacks to the path that forwards a read query to a registry and returns its reply. Each
 * Bind overload calls its callback and turns a missing result into a coded incident. Instances
 * order themselves by identity keys.
 */
using BelteRia.Bind.Interfaces;
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger;

public sealed partial class GraphSource : IProgramBinding, IComparable, IComparable<IProgramBinding>
{
	/// <summary>
	/// Called by the two-argument Bind; it stays null when only the program id is given.
	/// </summary>
	private readonly GraphFactory? _callbackForward;

	/// <summary>
	/// Called by the Bind overload that takes a forwarded flag.
	/// </summary>
	private readonly ForwardedGraphFactory? _callbackRent;

	private readonly IBinaryCodec? _graphCache;

	private readonly IRelayService? _graphReader;

	private readonly ISerialProvider? _graphRegistry;

	private readonly ShortId _programId;

	private readonly Track _track;

	/// <summary>
	/// No callback is set here, so either Bind overload on this instance always throws an incident.
	/// </summary>
	public GraphSource(ShortId programId)
	{
		_programId = programId;
	}

	public GraphSource(
		IBinaryCodec? graphCache,
		IRelayService? graphReader,
		ShortId programId,
		Track track)
	{
		_callbackForward = GetGraphFromReader;
		_callbackRent = GetGraphFromReader;
		_graphReader = graphReader;
		_graphCache = graphCache;
		_programId = programId;
		_track = track;
	}

	public GraphSource(
		ISerialProvider? graphRegistry,
		IBinaryCodec? graphCache,
		ShortId programId,
		Track track)
	{
		_callbackForward = GetGraphFromRegistry;
		_callbackRent = GetGraphFromRegistry;
		_graphRegistry = graphRegistry;
		_graphCache = graphCache;
		_programId = programId;
		_track = track;
	}

	public ShortId ProgramId => _programId;

	public Track Track => _track;

	public IGraph Bind(
		IReadApi readApi,
		CancellationToken cancellationToken)
	{
		// The null-conditional call gives null when no callback exists, and that is reported the
		// same way as a null graph.
		var graph = _callbackForward?.Invoke(readApi, cancellationToken);
		if (graph is null)
			throw new IncidentException(IdentityFactory.Create("L8PUM5B8"), Array.Empty<string>());
		return graph;
	}

	public IGraph Bind(
		IReadApi readApi,
		bool forwarded,
		CancellationToken cancellationToken)
	{
		var graph = _callbackRent?.Invoke(readApi, forwarded, cancellationToken);
		if (graph is null)
			throw new IncidentException(IdentityFactory.Create("E353S571"), Array.Empty<string>());
		return graph;
	}

	private IGraph GetGraphFromReader(
		IReadApi readApi,
		CancellationToken cancellationToken)
	{
		if (_graphReader is null)
			throw new IncidentException(IdentityFactory.Create("HWZV529Y"), Array.Empty<string>());
		if (_graphCache is null)
			throw new IncidentException(IdentityFactory.Create("KSJTFPLB"), Array.Empty<string>());

		// Any of the null results below, and each of the three id parses, throws its own code, so
		// the failing step can be told from the incident.
		var descriptor = BindingBaseFind.Invoke(BinaryCodecContracts.Invoke(_graphCache), ApiReader.Invoke(readApi));
		if (descriptor is null)
			throw new IncidentException(IdentityFactory.Create("W50F1FBI"), Array.Empty<string>());
		if (!ShortId.TryParse(ProgramDescriptorProgramId.Invoke(descriptor), out var firstId))
			throw new IncidentException(IdentityFactory.Create("1LEDTDVF"), Array.Empty<string>());
		if (!ShortId.TryParse(ProgramDescriptorClassId.Invoke(descriptor), out var secondId))
			throw new IncidentException(IdentityFactory.Create("RBRZOTMU"), Array.Empty<string>());
		if (!ShortId.TryParse(ProgramDescriptorRevisionId.Invoke(descriptor), out var thirdId))
			throw new IncidentException(IdentityFactory.Create("PSA8VBYA"), Array.Empty<string>());

		var loader = new GraphLoader(
			firstId,
			secondId,
			thirdId,
			ReadApiWhere.Invoke(readApi),
			ReadApiTimeSlice.Invoke(readApi),
			ReadApiOffset.Invoke(readApi),
			ApiCachePolicy.Invoke(readApi),
			((int)ReadApiConsistency.Invoke(readApi) == EmbeddedData.ReadInt32(15744) ? 1 : 0) == EmbeddedData.ReadInt32(15748),
			_graphReader);

		var task = Task.Run(() => loader.GetGraph(), cancellationToken);
		try
		{
			// Cancelling the token stops only this wait; the loader task is not stopped by it.
			task.Wait(cancellationToken);
		}
		catch (OperationCanceledException)
		{
			// Cancellation returns a graph marked "CANCELED" with an empty payload instead of
			// throwing.
			return new GraphSource2(
				"CANCELED",
				Array.Empty<byte>(),
				new PagingRequest(
					EmbeddedData.ReadInt32(15752),
					EmbeddedData.ReadInt32(15756),
					EmbeddedData.ReadInt32(15760),
					EmbeddedData.ReadInt32(15764),
					EmbeddedData.ReadInt32(15768),
					"IDENTITY"),
				EmbeddedData.ReadInt32(15772),
				"IDENTITY");
		}
		catch (AggregateException exception)
		{
			// Wait wraps faults from the loader in an AggregateException, which gets its own code,
			// apart from other failures.
			throw new IncidentException(IdentityFactory.Create("TRCMQS38"), exception, Array.Empty<string>());
		}
		catch (Exception exception)
		{
			throw new IncidentException(IdentityFactory.Create("A2QUJW6P"), exception, Array.Empty<string>());
		}

		// When the status differs from the stored value, the status name becomes the single
		// incident argument instead of reading Result.
		if ((int)task.Status != EmbeddedData.ReadInt32(15776))
		{
			var code = IdentityFactory.Create("A02VBIRA");
			var arguments = new string[EmbeddedData.ReadInt32(15780)];
			arguments[EmbeddedData.ReadInt32(15784)] = task.Status.ToString();
			throw new IncidentException(code, arguments);
		}
		return task.Result;
	}

	private IGraph GetGraphFromReader(
		IReadApi readApi,
		bool forwarded,
		CancellationToken cancellationToken)
	{
		// The forwarded flag has no effect on the local path.
		return GetGraphFromReader(readApi, cancellationToken);
	}

	private IGraph GetGraphFromRegistry(
		IReadApi readApi,
		CancellationToken cancellationToken)
	{
		// The query is built from readApi and sent to the registry, with the call settings taken
		// from stored values.
		var graph = ForwardingHelper.Forward<ReadQuery, GraphSource2>(
			_graphRegistry,
			ReadApiPcr.Create(readApi),
			EmbeddedData.ReadInt32(15788),
			EmbeddedData.ReadInt32(15792) != 0,
			null,
			null,
			(Compress)EmbeddedData.ReadInt32(15796),
			cancellationToken);
		if (graph is null)
			throw new IncidentException(IdentityFactory.Create("W4X6S0ZD"), Array.Empty<string>());
		return graph;
	}

	private IGraph GetGraphFromRegistry(
		IReadApi readApi,
		bool forwarded,
		CancellationToken cancellationToken)
	{
		// A request already marked as forwarded is refused here instead of being sent on again.
		if (forwarded)
			throw new IncidentException(IdentityFactory.Create("Q81PFLGV"), Array.Empty<string>());
		var graph = ForwardingHelper.Forward<ReadQuery, GraphSource2>(
			_graphRegistry,
			ReadApiPcr.Create(readApi),
			EmbeddedData.ReadInt32(15800),
			EmbeddedData.ReadInt32(15804) != 0,
			null,
			null,
			(Compress)EmbeddedData.ReadInt32(15808),
			cancellationToken);
		if (graph is null)
			throw new IncidentException(IdentityFactory.Create("VC93O7A1"), Array.Empty<string>());
		return graph;
	}

	public int CompareTo(
		object? value)
	{
		// A null argument returns a fixed stored value without any cast.
		if (value is null)
			return EmbeddedData.ReadInt32(15812);
		// Values that cannot be cast raise ArgumentException rather than being ordered.
		var reader = NodeConverter.Cast(value);
		if (reader is null)
			throw new ArgumentException("Argument must implement IReader");
		return GraphSourceCompareTo.Compare(this, reader);
	}

	public int CompareTo(
		IProgramBinding? other)
	{
		if (other is not null)
		{
			// Ordering uses only the identity keys of the two bindings, not the program id or
			// track.
			var me = ProgramBindingProgramId.Identify(this);
			ref readonly var source = ref me.Key;
			var destination = ProgramBindingProgramId.Invoke(other);
			return source.CompareTo(destination.Key);
		}
		return EmbeddedData.ReadInt32(15816);
	}

	/// <summary>
	/// Each constructor binds its methods to the overload that has this signature.
	/// </summary>
	private delegate IGraph ForwardedGraphFactory(
		IReadApi readApi,
		bool forwarded,
		CancellationToken cancellationToken);

	private delegate IGraph GraphFactory(
		IReadApi readApi,
		CancellationToken cancellationToken);
}
