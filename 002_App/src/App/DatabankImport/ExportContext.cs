/*
 * Holds the mapper, model, encryption flag and cancellation token for one export run in one object
 * whose values are set only by its constructor.
 */
using BelteRia.Interchange.Interfaces;
namespace App.DatabankImport;

internal sealed class ExportContext
{
    public DataBankMapper Map { get; }
    public IModel Model { get; }
    public bool Encrypt { get; }
    public CancellationToken Cancel { get; }

    public ExportContext(DataBankMapper map, IModel model, bool encrypt, CancellationToken cancel)
    {
        Map = map;
        Model = model;
        Encrypt = encrypt;
        Cancel = cancel;
    }
}
