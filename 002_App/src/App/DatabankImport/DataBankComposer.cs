/*
 * Composes the realm of a mapped item once its models are written: the realm folder
 * <location>/<realm id> gets its TRANSACT folder, which marks that the realm id exists, and a
 * realm file naming the settings and model archives. When a host program folder was given, the
 * host is started on the realm in a new console.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using BelteRia.Domain;
using BelteRia.Domain.Interfaces;
using BelteRia.Identity;
using Newtonsoft.Json;

namespace App.DatabankImport;

public static partial class DataBankComposer
{
    private const string Transact = "TRANSACT";
    private const string HostExe = "BelteRia.Host.exe";

    public static bool Compose(IMapped mapped, Chat chat, Collection<string> messages, CancellationToken cancellationToken)
    {
        if (mapped is not ProjectSettings settings)
        {
            messages.Add("Realm settings expected");
            return false;
        }

        cancellationToken.ThrowIfCancellationRequested();
        settings.RealmId ??= Id8.New().ToString();
        var realm = Path.Combine(mapped.Location, settings.RealmId);

        try
        {
            Directory.CreateDirectory(Path.Combine(realm, Transact));
            File.WriteAllText(Path.Combine(realm, $"{settings.Realm}.realm.json"), JsonConvert.SerializeObject(new
            {
                settings.Realm, settings.RealmId, settings.Culture, settings.RealmHost, settings.Port,
                settings.Language, settings.CsMeta, settings.CsContent, settings.Demo, settings.Docker,
                Models = settings.Models.Select(m => new { m.Space, Archive = Path.Combine(m.Owner, m.Archive + ".data") })
            }, Formatting.Indented));
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            messages.Add($"Unable to write realm {settings.Realm} to {realm}: {e.Message}");
            return false;
        }

        chat.OnProgress(null, $"Realm {settings.Realm} {settings.RealmId} composed in {realm}");

        if (settings.RunHostExe != null)
        {
            try
            {
                Process.Start(new ProcessStartInfo(Path.Combine(settings.RunHostExe.LocalPath, HostExe), $"\"{realm}\" {settings.RunHostPort}") { UseShellExecute = true });
            }
            catch (Exception e)
            {
                messages.Add($"Unable to start {HostExe}: {e.Message}");
                return false;
            }
        }

        return true;
    }
}
