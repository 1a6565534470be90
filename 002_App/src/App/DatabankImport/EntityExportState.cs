/*
 * Holds what one entity export task needs, set only by its constructor.
 */
using BelteRia.Domain;
using BelteRia.Identity;
using BelteRia.Interchange.Interfaces;

namespace App.DatabankImport;

internal sealed record EntityExportState(
    DataBankMapper Forge,
    Id8 Ns,
    Id8 Tn,
    string Culture,
    IEntity Entity,
    int SchemaNum,
    bool Security,
    Chat Chat,
    CancellationToken Cancel);
