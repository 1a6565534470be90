/*
 * Describes a JSON-loaded model and checks it before use. Deserialization fills the namespace,
 * alias, principal name and entity list through the constructor. Valid then checks these header
 * values in order and stops at the first failure. It next walks the entities, collecting failures
 * and building a namespace-qualified name for each entity that passes.
 */
using App.DatabankImport;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;

namespace BelteRia.Domain;

/// <summary>
/// The Json Model that drives this Interchange.
/// </summary>
[JsonObject(Title = "model")]
public sealed class Databank
{
    /// <summary>
    /// Deserialization builds the model through this constructor; any value may be null and is
    /// checked only later, by Valid.
    /// </summary>
    [JsonConstructor]
    public Databank(string? ns, string? alias, string? principal, ICollection<Actor>? actors)
    {
        Namespace = ns;
        Alias = alias;
        Principal = principal;
        Actors = actors;
    }

    /// <summary>
    /// The pattern needs a letter followed by at least one letter, digit or underscore, so it
    /// always rejects single-character names.
    /// </summary>
    internal static readonly Regex AlphaAlphaNumericRegex = new Regex("^[a-zA-Z][a-zA-Z0-9_]+$");
    internal static readonly Regex AlphaNumericUnderRegex = new Regex("^[a-zA-Z0-9_]+$");
    /// <summary>
    /// Like the alias pattern, but dots are also allowed after the first character, so dotted
    /// namespaces pass while a leading dot or digit fails.
    /// </summary>
    internal static readonly Regex AlphaAlphaNumericUnderDotRegex = new Regex("^[a-zA-Z][a-zA-Z0-9_\\.]+$");

    /// <summary>
    /// The namespace to use for the generated Entities.
    /// </summary>
    [JsonProperty(PropertyName = "namespace")]
    public string? Namespace { get; set; }

    /// <summary>
    /// The shortcut alias to use for file names and object names (i.e. method names).
    /// </summary>
    [JsonProperty(PropertyName = "alias")]
    public string? Alias { get; set; }

    /// <summary>
    /// The Class Name of the Entity to use as the principal Entity of the Model.
    /// </summary>
    [JsonProperty(PropertyName = "principal")]
    public string? Principal { get; set; }

    /// <summary>
    /// A collection of the Domain Entities.
    /// </summary>
    [JsonConverter(typeof(ActorListConverter<List<Actor>>))]
    [JsonProperty(PropertyName = "entities")]
    public ICollection<Actor>? Actors { get; set; }

    /// <summary>
    /// Validates the Model.
    /// </summary>
    /// <param name="failures">An empty collection to be populated with any or all validation failures.</param>
    /// <param name="canonical">An empty collection to be populated with any canonical entity names.</param>
    /// <returns>True when no failures were found</returns>
    public bool Valid(ICollection<string> failures, ICollection<string> canonical)
    {
        // Each header check returns at its first failure, so at most one header message is added,
        // and entities are inspected only after all header checks pass.
        if (string.IsNullOrEmpty(Namespace))
        {
            failures.Add("Model.Namespace expected.");
            return false;
        }

        if (Namespace.Length is < 2 or > 126 || !AlphaAlphaNumericUnderDotRegex.Match(Namespace).Success)
        {
            failures.Add($"Model.Namespace must be between 2 and 20 alpha numeric characters in the form Name.Space. Use correct C# naming convention: {Namespace}.");
            return false;
        }

        if (string.IsNullOrEmpty(Alias))
        {
            failures.Add("Program.Alias expected");
            return false;
        }

        if (Alias.Length < 2 || Alias.Length > 20 || !AlphaAlphaNumericRegex.Match(Alias).Success)
        {
            failures.Add($"Model.Alias must be between 2 and 20 alpha numeric characters starting with an Alpha: {Alias}.");
            return false;
        }

        if (string.IsNullOrEmpty(Principal))
        {
            failures.Add("Model.Principal expected.");
            return false;
        }

        if (Principal.Length is < 2 or > 20 || !AlphaAlphaNumericRegex.Match(Principal).Success)
        {
            failures.Add($"Model.Principal must be between 2 and 20 alpha numeric characters. Use correct C# naming convention: {Principal}.");
            return false;
        }

        if (Actors is null || Actors.Count == 0)
        {
            failures.Add("At least 1 Model Entity expected");
            return false;
        }

        // Holds the class names seen so far; string Contains compares by value and case, so names
        // that differ only in case count as distinct.
        var classNames = new Collection<string>();
        bool principalFound = false;

        foreach (var actor in Actors)
        {
            // The first invalid entity ends the loop, so later entities are neither validated nor
            // added to canonical.
            if (!actor.Valid(failures))
            {
                break;
            }

            if (!principalFound)
            {
                // Ordinal, case-sensitive comparison; once a match is found, the flag stays true.
                principalFound = string.CompareOrdinal(actor.ClassName, Principal) == 0;
            }

            if (classNames.Contains(actor.ClassName))
            {
                failures.Add($"Model.ClassName must be unique: {actor.ClassName}.");
                break;
            }

            classNames.Add(actor.ClassName);
            // For namespace Shop.Data and class Order, this adds Shop.Data.Order.
            canonical.Add($"{Namespace}.{actor.ClassName}");
        }

        // A missing principal is reported only when nothing else failed, including failures
        // already in the collection when Valid was called.
        if (failures.Count == 0 && !principalFound)
        {
            failures.Add($"Model Principal '{Principal}' does not match an Entity ClassName. Match is case-sensitive");
        }
            
        return failures.Count == 0;
    }
}
