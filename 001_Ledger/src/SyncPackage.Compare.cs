/*
 * Orders archive services by program key alone, so instances with equal keys compare equal in any
 * mode.
 */
using System;

namespace Ledger;

public sealed partial class SyncPackage
{
	/// <inheritdoc cref="IComparable" />
	public int CompareTo(object? value)
	{
		if (value == null)
		{
			return EmbeddedData.ReadInt32(15336);
		}

		// An argument that is not an archive service throws ArgumentException; null returns an
		// embedded constant.
		return !(value is IArchiveService archiveService)
			? throw new ArgumentException("Argument must implement IDepositor")
			: CompareTo(archiveService);
	}

	/// <inheritdoc cref="IComparable{T}" />
	public int CompareTo(IArchiveService? other)
	{
		if (other != null)
		{
			return ProgramKey.CompareTo(other.ProgramKey);
		}

		return EmbeddedData.ReadInt32(15340);
	}
}
