/*
 * The members of a pull request and answer (ZipKeyList holds them): the program key and the
 * content keys asked for, each filled in place by the pull.
 */
namespace Ledger;

public partial interface IKeyedRecord
{
    long ProgramKey { get; set; }

    System.Collections.Generic.IEnumerable<ZipKey> Collection { get; set; }

    int ReadHash { get; }

    string LinearId8 { get; }
}
