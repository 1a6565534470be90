/*
 * Call proxies of the transforms' compose step: each does directly what its callers need.
 */
using System.Collections.ObjectModel;
using BelteRia.Domain;
using BelteRia.Domain.Interfaces;
using BelteRia.Identity;
using BelteRia.Interchange.Interfaces;

namespace App.DatabankImport;

/// <summary>The models mapped from an item.</summary>
internal static partial class MappedModelsOf
{
    public static Collection<IModel> Invoke(IMapped mapped) => mapped.Models;
}

/// <summary>The model's id, under which its archive is written.</summary>
internal static partial class ModelIdOf
{
    public static string Invoke(IModel model) => model.Id;
}

/// <summary>Records the archive name a model was written to.</summary>
internal static partial class ModelArchiveSetter
{
    public static void Invoke(IModel model, string archive) => model.Archive = archive;
}

/// <summary>The owner (fork) id of a model: the folder its archive goes in.</summary>
internal static partial class NameTransformer
{
    public static string Invoke(IModel model) => model.Owner;
}

/// <summary>The readable name of a model.</summary>
internal static partial class ModelNameResolver
{
    public static string Invoke(IModel model) => model.Space;
}

/// <summary>The folder a mapped item is written under.</summary>
internal static partial class ModelKeyResolver
{
    public static string Invoke(IMapped mapped) => mapped.Location;
}

/// <summary>An id from its text.</summary>
internal static partial class ValueBoxer
{
    public static Id8 Invoke(string text) => Id8.From(text);
}

/// <summary>Status text for a progress listener.</summary>
internal static partial class MessageWrapper
{
    public static string Invoke(string message) => message;
}

/// <summary>Reports status text through a progress listener.</summary>
internal static partial class ProgressLogger
{
    public static void Invoke(Chat chat, object? sender, string message) => chat.OnProgress(sender, message);
}
