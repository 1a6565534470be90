/*
 * How the screens judge what a mapping resolved. Results are image indexes of the Identify tree:
 * 0 resolved, 2 excluded, 3 unsupported, 4 warning.
 */
using BelteRia.Interchange.Interfaces;
using BelteRia.Reference;

namespace BelteRia.Domain;

public static class Mapping
{
    public static string TargetFqn(this IEntity entity) => entity.Path;

    public static int GetMapping(this IEntity entity) => entity.Include ? 0 : 2;

    /// <summary>
    /// A warning when any column's type is unsupported.
    /// </summary>
    public static int GetColumnMapping(this IEntity entity) => entity.Attributes.Any(a => a.GetMapping() == 3) ? 4 : 0;

    public static int GetMapping(this IAttribute attribute) => attribute.Structure.Fusion == Fusion.Other ? 3 : 0;

    /// <summary>
    /// False for the LinearId8 surrogate the import adds.
    /// </summary>
    public static bool IsUser(this IAttribute attribute) => attribute.Formal != "LinearId8";

    public static bool Self(this IAssociate associate) => associate.Host == associate.Donor;

    public static bool HostInclude(this IAssociate associate) => associate.HostEntity.Include;

    public static bool DonorInclude(this IAssociate associate) => associate.DonorEntity.Include;

    /// <summary>
    /// Resolved when both entities are included and no joined column is skipped.
    /// </summary>
    public static bool Include(this IAssociate associate)
        => associate.HostInclude() && associate.DonorInclude() && associate.Associations.All(a => !a.HostAttribute.Skip && !a.DonorAttribute.Skip);
}
