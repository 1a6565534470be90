/*
 * Holds a number and its binary payload, plus a read hash that defaults to 0 and a linear id that
 * defaults to "IDENTITY". Only Pcr and Binary can change after construction, and PcrHash is read
 * from embedded data on every access.
 */
namespace Ledger;

/// <summary>
/// PUBLIC_OBJECT
/// </summary>
public sealed class SchemaRequest : IRecordBinary
{
	public SchemaRequest(int pcr, byte[] binary, int readHash = 0, string linearId8 = "IDENTITY")
	{
		Pcr = pcr;
		Binary = binary;
		ReadHash = readHash;
		LinearId8 = linearId8;
	}

	/// <summary>
	/// PCR
	/// </summary>
	public int Pcr { get; set; }
	/// <summary>
	/// PCR_BINARY
	/// </summary>
	public byte[] Binary { get; set; }
	/// <summary>
	/// PCR_HASH
	/// </summary>
	public static int PcrHash => EmbeddedData.ReadInt32(33956);
	/// <summary>
	/// READ_HASH
	/// </summary>
	public int ReadHash { get; }
	/// <summary>
	/// ACS_LINEAR_ID8
	/// </summary>
	public string LinearId8 { get; }
}
