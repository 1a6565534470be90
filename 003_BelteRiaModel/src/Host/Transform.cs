/*
 * Validates the launch settings for a realm and, when they pass, maps and composes the realm from
 * a schema file through TransformJson. Compose first calls Configure, which reads the options from
 * one source only: environment variables if SCRIPT_FILEPATH is set, otherwise command-line
 * switches, otherwise launchOptions.json in the current directory. Compose then checks each option
 * in a fixed order, logging the reason and returning false at the first failure. Later checks
 * reuse earlier results such as the schema file's directory, the realm id and the PARS port. The
 * validated values are copied onto the structure from TransformJson.GetStructure, Map runs, and
 * Compose on TransformJson runs only if Map reported no failures.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Security;
using System.Text.RegularExpressions;
using static System.Environment;
using static System.IO.Directory;
using System.Threading;
using BelteRia.Domain;
using BelteRia.Domain.Interfaces;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using static BelteRia.Domain.TransformMsSql;

namespace BelteRia.Model.Host
{
    internal static class Transform
    {
        /// <summary>
        /// Requires a letter followed by one or more letters, digits or underscores, so the pattern
        /// alone already rejects one-character names. For example, 'Realm_1' matches, while
        /// '1Realm' and 'my-realm' do not.
        /// </summary>
        private static readonly Regex AlphaAlphaNumericRegex = new("^[a-zA-Z][a-zA-Z0-9_]+$");
        /// <summary>
        /// Requires exactly eight upper-case letters or digits. 'AB12CD34' matches, while
        /// 'ab12cd34' and 'AB12CD3' do not.
        /// </summary>
        private static readonly Regex Id8Regex = new("^[A-Z0-9]{8,8}$");

        private const string Http = "http";
        private const string Https = "https";

        /// <summary>
        /// Folder name searched for under the realm folder. Its presence there blocks a launch
        /// without a realm id, and its absence at RealmName/RealmId/TRANSACT blocks a launch with
        /// one.
        /// </summary>
        private const string Transact = "TRANSACT";

        /// <summary>
        /// Returns true only when every check passes and neither Map nor Compose on TransformJson
        /// adds a failure. Each early exit logs its own reason.
        /// </summary>
        public static bool Compose(ILoggerFactory loggerFactory, string[] args)
        {
            var logger = loggerFactory.CreateLogger("Transform");

            LaunchOptions launchOptions;

            // Any exception while reading or binding configuration ends the launch with one
            // generic message; the exception itself is not logged.
            try
            {
                launchOptions = Configure(logger, args);
            }
            catch (Exception)
            {
                logger.LogError("Launch aborted, launchOptions not defined or incorrectly formatted.");
                return false;
            }


            // Script_FilePath

            if (string.IsNullOrEmpty(launchOptions!.Script_FilePath) || string.IsNullOrWhiteSpace(launchOptions.Script_FilePath))
            {
                logger.LogError("Launch aborted, Script_FilePath option not provided");
                return false;
            }

            // CanMap turns FileInfo construction errors into readable messages and also requires
            // the file to exist. On success, schemaFile supplies the directory from which all
            // later realm paths are built.
            if (!CanMap(launchOptions.Script_FilePath, out string failure, out FileInfo? schemaFile))
            {
                logger.LogWarning("Launch aborted, {failed}", failure);
                return false;

            }

            if (schemaFile == null)
            {
                logger.LogError("Launch aborted, unable to resolve FilePath: {path}.", launchOptions.Script_FilePath);
                return false;
            }

            // Script_RealmName

            if (string.IsNullOrEmpty(launchOptions.Script_RealmName) || string.IsNullOrWhiteSpace(launchOptions.Script_RealmName))
            {
                logger.LogError("Launch aborted, Script_RealmName option not provided");
                return false;
            }

            // The length cap of 20 is checked here; the pattern already forces at least two
            // characters.
            var length = launchOptions.Script_RealmName.Length;
            if (length < 2 || length > 20 || !AlphaAlphaNumericRegex.Match(launchOptions.Script_RealmName).Success)
            {
                logger.LogError("Launch aborted, Script_RealmName must be between 2 and 20 alpha numeric characters beginning with an alpha: {realmName}", launchOptions.Script_RealmName);
                return false;
            }

            // Script_Culture

            if (string.IsNullOrEmpty(launchOptions.Script_Culture))
            {
                // An absent culture defaults to en-GB. A supplied one is compared ignoring case
                // and kept as given, so 'EN-us' passes unchanged, while a whitespace-only value
                // matches neither culture and aborts.
                launchOptions.Script_Culture = "en-GB";
            }
            else if ((string.Compare("en-GB", launchOptions.Script_Culture, StringComparison.OrdinalIgnoreCase) != 0) &&
                     (string.Compare("en-US", launchOptions.Script_Culture, StringComparison.OrdinalIgnoreCase) != 0))
            {
                logger.LogError("Launch aborted, Script_Culture '{culture}' not supported. Only 'en-GB' and 'en-US' supported at present.", launchOptions.Script_Culture);
                return false;
            }

            // Script_RealmId

            var realmId = !(string.IsNullOrWhiteSpace(launchOptions.Script_RealmId) || string.IsNullOrEmpty(launchOptions.Script_RealmId))
                       ? launchOptions.Script_RealmId
                       : null;

            // An empty or whitespace-only realm id has become null here, meaning no realm id; any
            // supplied value must match Id8Regex.
            if ((realmId != null) && realmId.Length > 0 && !Id8Regex.Match(realmId).Success)
            {
                logger.LogError("Launch aborted, Script_RealmId must 8 alpha numeric upper-case characters: {realmId}.", realmId);
                return false;
            }


            // Script_RealmId already asserted, check to ensure no RealmId already exists

            if (realmId == null)
            {
                // Without a realm id, the launch aborts if any folder matching TRANSACT lies
                // anywhere below SchemaDir/RealmName. For example, with RealmName Shop,
                // SchemaDir/Shop/AB12CD34/TRANSACT aborts, and a missing realm folder passes.
                var realmPath = Path.Combine(schemaFile.DirectoryName ?? "", launchOptions.Script_RealmName!);

                if (Exists(realmPath) && Directory.GetDirectories(realmPath, Transact, SearchOption.AllDirectories).Length != 0)
                {
                    logger.LogError("Launch aborted, {realmPath} already contains a RealmId", realmPath);
                    return false;
                }
            }

            // Script_ParsHost

            Uri? pars = null;
            // Stays 0 unless a realm id is given. A non-zero value is later reused as the host
            // port.
            ushort port = 0;
            if (realmId != null)
            {
                if (string.IsNullOrEmpty(launchOptions.Script_ParsHost) || string.IsNullOrWhiteSpace(launchOptions.Script_ParsHost))
                {
                    logger.LogError("Launch aborted, Script_ParsHost is required when Script_RealmId supplied.");
                    return false;
                }

                // With a realm id, the folder SchemaDir/RealmName/RealmId/TRANSACT must already
                // exist, checked with Directory.Exists through the static import.
                if (!Exists(Path.Combine(schemaFile.DirectoryName ?? "", launchOptions.Script_RealmName, realmId, Transact)))
                {
                    logger.LogWarning("Launch aborted, Script_FilePath is not a PARS path '{path}'", schemaFile.DirectoryName);
                    return false;
                }

                try
                {
                    // The Uri constructor throws on malformed or relative text, which the bare
                    // catch turns into an abort.
                    pars = new Uri(launchOptions.Script_ParsHost);
                }
                catch
                {
                    logger.LogError("Launch aborted, Script_ParsHost Url is invalid: {parsHost}", launchOptions.Script_ParsHost);
                    return false;
                }

                // Uri.Scheme is normalised to lower case, so ordinal compares are enough to accept
                // only http and https.
                if(0 != string.CompareOrdinal(pars.Scheme, Http) && 0 != string.CompareOrdinal(pars.Scheme, Https))
                {
                    logger.LogError("Launch aborted, Pars Host Url is invalid: {parsHost}{newLine}Url expected in the form http://127.0.0.1:60001", launchOptions.Script_ParsHost, NewLine);
                    return false;
                }

                if (pars.Port is < 2000 or > 65535)
                {
                    logger.LogError("Launch aborted, Pars Host Url Port number is invalid: {port}{newLine}Only values between 2,000 and 65,535 are accepted.", pars.Port, NewLine);
                    return false;
                }

                // The range check above keeps the value within ushort, so the cast cannot wrap.
                port = (ushort)pars.Port;

                // The result decides the outcome: Available continues, Unavailable aborts, and any
                // other value is reported as the PARS not matching the realm id.
                var ping = TryPing(pars.Host, port, false, launchOptions.Script_RealmName!, realmId, CancellationToken.None);
                
                switch (ping)
                {
                    case BelteRia.Domain.PingResult.Available:
                        break;
                    case BelteRia.Domain.PingResult.Unavailable:
                        logger.LogError("Launch aborted, Primary Active Realm Service (PARS) not available: {pars}", pars.OriginalString);
                        return false;
                    default:
                        logger.LogError("Launch aborted, Primary Active Realm Service (PARS) {pars} does not match supplied Realm: {realmId} ", pars.OriginalString, launchOptions.Script_RealmId);
                        return false;
                }
            }
            

            // Script_HostExePath, Script_HostPort

            var hostExePath = string.Empty;
            Uri? localPath = null;
            // All three stay empty or 0 when Script_HostExePath is absent, and in that case
            // Script_HostPort is never read.
            ushort hostPort = 0;

            try
            {
                // A whitespace-only value is treated as absent and skips this block; a malformed
                // value makes the Uri constructor throw UriFormatException, caught below.
                if (!string.IsNullOrEmpty(launchOptions.Script_HostExePath) && !string.IsNullOrWhiteSpace(launchOptions.Script_HostExePath))
                {
                    // An absolute Windows folder path parses to a file-scheme Uri. An http URL
                    // parses but fails the IsFile test below.
                    localPath = new Uri(launchOptions.Script_HostExePath);

                    if (!localPath.IsFile)
                    {
                        logger.LogError("Launch aborted, Script_HostExePath not a file scheme.");
                        return false;
                    }

                    // Directory.Exists via the static import: the option names a folder, which
                    // must hold BelteRia.Host.exe.
                    if (!Exists(launchOptions.Script_HostExePath))
                    {
                        logger.LogError("Launch aborted, Script_HostExePath does not exist '{port}'", launchOptions.Script_HostExePath);
                        return false;
                    }

                    if (!File.Exists($"{launchOptions.Script_HostExePath}{Path.DirectorySeparatorChar}BelteRia.Host.exe"))
                    {
                        logger.LogError("Launch aborted, Script_HostExePath does not contain BelteRia.Host.exe program '{port}'", launchOptions.Script_HostExePath);
                        return false;
                    }

                    // When a PARS port was accepted, the host reuses it and Script_HostPort is
                    // ignored. Otherwise Script_HostPort is required and must parse as a ushort:
                    // '70000' or '-1' abort, while '0' is accepted.
                    if (port == 0)
                    {
                        if (string.IsNullOrEmpty(launchOptions.Script_HostPort) || string.IsNullOrWhiteSpace(launchOptions.Script_HostPort))
                        {
                            logger.LogWarning("Launch aborted, Script_HostPort required when Script_HostExePath supplied");
                            return false;
                        }

                        if (!ushort.TryParse(launchOptions.Script_HostPort, out hostPort))
                        {
                            logger.LogWarning("Launch aborted, Script_HostPort '{port}' not a whole number between 0 and 65535, service will not listen for incoming requests", launchOptions.Script_HostPort);
                            return false;
                        }
                    }
                    else
                    {
                        hostPort = port;
                    }
                }
            }
            catch(UriFormatException)
            {
                // Reached when Script_HostExePath cannot form an absolute Uri, for example a
                // relative folder path.
                logger.LogError("Launch aborted, Script_HostExePath not formatted correctly: {uri}", launchOptions.Script_HostExePath);
                return false;
            }

            try
            {
                logger.LogInformation("Transforming {Script_FilePath}...", launchOptions.Script_FilePath);
                // GetStructure supplies the object the validated options are written onto; a null
                // result aborts before anything is mapped.
                var jsonTransform = new TransformJson();
                var structure = jsonTransform.GetStructure();

                if (structure == null)
                {

                    logger.LogError("Launch aborted, failed to map structures");
                    return false;

                }

                structure.Realm = launchOptions.Script_RealmName;
                structure.Culture = launchOptions.Script_Culture;
                structure.RealmId = realmId;
                // With no realm id, RealmHost is localhost and Port stays 0. RunHostExe is null
                // unless Script_HostExePath was given, and RealmPath is the schema file's full
                // path.
                structure.RealmHost = pars == null ? "localhost" : pars.Host;
                structure.Port = port;
                structure.RunHostExe = localPath;
                structure.RunHostPort = hostPort;
                structure.RealmPath = schemaFile.FullName;

                var chat = new Chat();
                var failures = new Collection<string>();

                // Map records problems in failures, and that count is checked before Compose runs.
                // The same chat and failures objects are then passed on to Compose.
                jsonTransform.Map(structure, 0, chat, failures, CancellationToken.None);

                // These output settings are assigned only after Map returns and before Compose,
                // with the same values on every run.
                structure.CsMeta = true;
                structure.CsContent = false;
                structure.Language = "Cs11";
                structure.CodePath = null;
                structure.Demo = true;
                structure.Docker = true;



                if(failures.Count == 0)
                {
                    // Only the log line differs here, depending on whether RunHostExe was set from
                    // Script_HostExePath.
                    if (structure.RunHostExe != null)
                    {
                        logger.LogInformation("Compose {realm} with 'start in new console on finish'...", structure.Realm);
                    }
                    else
                    {
                        logger.LogInformation("Compose {realm}...", structure.Realm);
                    }
                    jsonTransform.Compose(structure, chat, failures, CancellationToken.None);
                }


                // Informative report
                var success = failures.Count == 0;
                // The report either says the transform is complete or lists each failure on its
                // own line after a heading. It is logged at Information level in both cases, and
                // the return value depends only on whether failures is empty.
                var message = (failures.Count == 0 ? "Transform complete." : "The following issues arose" + NewLine + NewLine);

                foreach (var info in failures)
                {
                    message += info + NewLine;
                }
                message += NewLine + "Press any key to close...";
                logger.LogInformation(message);
                return success;
            }
            catch(Exception exc)
            {
                var message = "The following issues arose" + NewLine + NewLine;

                // An AggregateException lists each inner message under the heading. Any other
                // exception replaces the whole message with its own text.
                if(exc is AggregateException aggregate)
                {
                    foreach(var inner in aggregate.InnerExceptions)
                    {
                        message += inner.Message + "; " + NewLine;
                    }
                }
                else
                {
                    message = exc.Message;
                }

                logger.LogError(message);
                return false;
            }

        }

        /// <summary>
        /// Returns an empty LaunchOptions when no source is found, which Compose then rejects for a
        /// missing file path. Every bound value is logged, whatever its source.
        /// </summary>
        private static LaunchOptions Configure(ILogger logger, string[] args)
        {
            var configFound = false;

            var builder = new ConfigurationBuilder().SetBasePath(Directory.GetCurrentDirectory());

            if(!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("SCRIPT_FILEPATH")))
            {
                logger.LogInformation("Read launch options from Environment Variables");
                // Adds every environment variable. Binding uses only keys matching the
                // LaunchOptions properties, such as SCRIPT_FILEPATH for Script_FilePath, because
                // configuration keys ignore case.
                builder.AddEnvironmentVariables();
                configFound = true;
            }
            else if (args.Length > 0)
            {
                logger.LogInformation("Read launch options from Command Line Arguments");

                // Maps short switches, with one or two dashes, to property names. For example, '-f
                // schema.json -n Shop' sets Script_FilePath and Script_RealmName.
                var switchSettings = new Dictionary<string, string>
                {
                    { "-f", "Script_FilePath" },
                    { "-n", "Script_RealmName" },
                    { "-c", "Script_Culture" },
                    { "-i", "Script_RealmId" },
                    { "-p", "Script_ParsHost" },
                    { "-e", "Script_HostExePath" },
                    { "-h", "Script_HostPort" },
                    { "--f", "Script_FilePath" },
                    { "--n", "Script_RealmName" },
                    { "--c", "Script_Culture" },
                    { "--i", "Script_RealmId" },
                    { "--p", "Script_ParsHost" },
                    { "--e", "Script_HostExePath" },
                    { "--h", "Script_HostPort" }
                };

                builder.AddCommandLine(args, switchSettings);
                configFound = true;
            }
            else
            {
                // Existence is checked on the full path, while AddJsonFile takes the bare name and
                // resolves it against the builder's base path, which is the same current
                // directory.
                var file = $"{Directory.GetCurrentDirectory()}{Path.DirectorySeparatorChar}{"launchOptions.json"}";

                if(File.Exists(file))
                {
                    logger.LogInformation("Read launch options from {path}", file);
                    builder.AddJsonFile("launchOptions.json");
                    configFound = true;
                }
            }


            var launchOptions = new LaunchOptions();

            if(configFound)
            {
                // Binding sets only the properties whose keys are present; all others stay null.
                builder.Build().Bind(launchOptions);
            }

            logger.LogInformation("FilePath - {Script_FilePath}", launchOptions.Script_FilePath);
            logger.LogInformation("RealmName - {Script_RealmName}", launchOptions.Script_RealmName);
            logger.LogInformation("Culture - {Script_Culture}", launchOptions.Script_Culture);
            logger.LogInformation("RealmId - {Script_RealmId}", launchOptions.Script_RealmId);
            logger.LogInformation("ParsHost - {Script_ParsHost}", launchOptions.Script_ParsHost);
            logger.LogInformation("HostExePath - {Script_HostExePath}", launchOptions.Script_HostExePath);
            logger.LogInformation("HostPort - {Script_HostPort}", launchOptions.Script_HostPort);

            return launchOptions;

        }

        /// <summary>
        /// Fails with a readable message when the path cannot form a FileInfo or the file does not
        /// exist. When the file is missing, schemaFile is still set, but the false result makes
        /// Compose abort.
        /// </summary>
        private static bool CanMap(string filePath, out string failure, out FileInfo? schemaFile)
        {
            failure = string.Empty;
            if (filePath == null)
            {
                failure = "Path required but not supplied";
                schemaFile = null;
                return false;
            }

            try
            {
                schemaFile = new FileInfo(filePath);
            }
            catch (Exception e)
            {
                // Each exception type the FileInfo constructor can throw gets its own message; any
                // other type falls back to a generic invalid-path text.
                failure = e is SecurityException
                              ? "The path entered is inaccessible: " + filePath
                              : e is ArgumentException
                                  ? "The path entered is empty or contains invalid characters:: " + filePath
                                  : e is UnauthorizedAccessException
                                      ? "The path entered is inaccessible: " + filePath
                                      : e is PathTooLongException
                                          ? "The path entered is too long: " + filePath
                                          : e is NotSupportedException
                                              ? "The path entered contains invalid characters: " + filePath
                                              : "The path entered is invalid: " + filePath;

                schemaFile = null;
                return false;
            }


            if (schemaFile.Exists)
            {
                return true;
            }

            failure = "The file does not exist: " + filePath;
            return false;

        }
    }
}
