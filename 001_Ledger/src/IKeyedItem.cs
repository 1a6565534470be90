/*
 * Contract for items exposing a ShortId identifier and a text label.
 */
namespace Ledger
{
    public interface IKeyedItem
    {
        BelteRia.Identity.ShortId Identifier();
        string Label();
    }
}
