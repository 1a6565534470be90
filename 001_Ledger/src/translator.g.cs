namespace Ledger;

public sealed class StatisticRecord : global::BelteRia.Bind.Interfaces.IStatistic
{
	public StatisticRecord(string programId, string principal, string classId, global::System.Collections.Generic.IEnumerable<global::BelteRia.Bind.Interfaces.IMeasurement> measurements, int readHash = 0, string linearId8 = "IDENTITY")
	{
		StatisticRecordProgramIdSetter.Apply(this, programId);
		StatisticRecordPrincipalSetter.Apply(this, principal);
		StatisticRecordClassIdSetter.Apply(this, classId);
		StatisticRecordMeasurementsSetter.Apply(this, measurements);
		_readHash = readHash;
		_linearId8 = linearId8;
	}

	private string _programId;
	public string ProgramId
	{
		get => _programId;
		set => _programId = value;
	}

	private string _principal;
	public string Principal
	{
		get => _principal;
		set => _principal = value;
	}

	private string _classId;
	public string ClassId
	{
		get => _classId;
		set => _classId = value;
	}

	private global::System.Collections.Generic.IEnumerable<global::BelteRia.Bind.Interfaces.IMeasurement> _measurements;
	public global::System.Collections.Generic.IEnumerable<global::BelteRia.Bind.Interfaces.IMeasurement> Measurements
	{
		get => _measurements;
		set => _measurements = value;
	}

	public static int HashNum => EmbeddedData.ReadInt32(34128);

	private readonly int _readHash;
	public int ReadHash => _readHash;

	private readonly string _linearId8;
	public string LinearId8 => _linearId8;
}

public sealed class StatisticsGroup : global::BelteRia.Bind.Interfaces.IStatistics
{
	public StatisticsGroup(global::BelteRia.Acid.Interfaces.IContinuum continuum, global::System.Collections.Generic.IEnumerable<global::BelteRia.Bind.Interfaces.IStatistic> stats, int readHash = 0, string linearId8 = "IDENTITY")
	{
		StatisticsGroupContinuumSetter.Apply(this, continuum);
		StatisticsGroupStatsSetter.Apply(this, stats);
		_readHash = readHash;
		_linearId8 = linearId8;
	}

	private global::BelteRia.Acid.Interfaces.IContinuum _continuum;
	public global::BelteRia.Acid.Interfaces.IContinuum Continuum
	{
		get => _continuum;
		set => _continuum = value;
	}

	private global::System.Collections.Generic.IEnumerable<global::BelteRia.Bind.Interfaces.IStatistic> _stats;
	public global::System.Collections.Generic.IEnumerable<global::BelteRia.Bind.Interfaces.IStatistic> Stats
	{
		get => _stats;
		set => _stats = value;
	}

	public static int PcrHash => EmbeddedData.ReadInt32(34132);

	private readonly int _readHash;
	public int ReadHash => _readHash;

	private readonly string _linearId8;
	public string LinearId8 => _linearId8;
}

public sealed class StatisticsRevision : global::BelteRia.Bind.Interfaces.IStatisticsApi
{
	public StatisticsRevision(string revisionId, int readHash = 0, string linearId8 = "IDENTITY")
	{
		RevisionSetter.Apply(this, revisionId);
		_readHash = readHash;
		_linearId8 = linearId8;
	}

	private string _revisionId;
	public string RevisionId
	{
		get => _revisionId;
		set => _revisionId = value;
	}

	public static int HashNum => EmbeddedData.ReadInt32(34136);

	private readonly int _readHash;
	public int ReadHash => _readHash;

	private readonly string _linearId8;
	public string LinearId8 => _linearId8;
}

internal static class Utf8Encodings
{
	public static readonly global::System.Text.Encoding Utf8Encoding = new global::System.Text.UTF8Encoding(EmbeddedData.ReadInt32(34140) != 0);
}
