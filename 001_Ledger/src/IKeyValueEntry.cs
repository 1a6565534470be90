/*
 * Declares an entry that pairs an integer key with a string value.
 */
namespace Ledger
{
    public interface IKeyValueEntry
    {
        int Key { get; set; }

        string Value { get; set; }

        int ReadHash { get; }

        string LinearId8 { get; }
    }
}
