/*
 * Reads the values the exporters ask of a model and a mapped item. A model with entities is bound
 * to both a schema (its meta entry) and content (one entry set per entity).
 */
using App.DatabankImport;
using BelteRia.Interchange.Interfaces;

namespace BelteRia;

public static partial class ModelExtensions
{
    /// <summary>
    /// The key the model was made under: the namespace of a JSON definition, the model id of a
    /// database.
    /// </summary>
    public static string Namespace(this IModel model) => model.Key;

    public static string TypeName(this IModel model) => model.Id;

    /// <summary>
    /// The module the model's content is read from: the last namespace segment of a JSON
    /// definition, the database name of a database.
    /// </summary>
    public static string Culture(this IModel model) => model.Module;

    public static bool IsSchemaBound(this IModel model) => model.Entities.Any();

    public static bool IsContentBound(this IModel model) => model.Entities.Any();

    public static string CurrentIdentity(this ProjectSettings settings) => settings.Realm ?? settings.Database;
}
