/*
 * Raised when a value falls outside the states the code handles; Id names the place.
 */
using BelteRia.Identity;

namespace BelteRia;

public partial class StateBoundaryException : Exception
{
    public StateBoundaryException(Id8 id) : base($"State out of bounds: {id}") => Id = id;

    public Id8 Id { get; }
}
