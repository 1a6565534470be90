/*
 * Declares column metadata: identity, nullable, primary and foreign flags and a default
 * constraint.
 */
namespace Ledger
{
    public interface IColumnMetadata
    {
        bool Identity { get; set; }

        bool Nullable { get; set; }

        bool Primary { get; set; }

        bool Foreign { get; set; }

        /// <summary>
        /// This is the only nullable member, so a column may have no default constraint.
        /// </summary>
        string? DefaultConstraint { get; set; }

        int ReadHash { get; }

        string LinearId8 { get; }
    }
}
