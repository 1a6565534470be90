/*
 * Element keyed by a program key and an element key, carrying an enumerable of record headers as
 * its instructions.
 */
namespace Ledger
{
    using System.Collections.Generic;

    public interface IProgramElement
    {
        long ProgramKey {
            get;
            set;
        }
        long ElementKey {
            get;
            set;
        }
        IEnumerable<IRecordHeader> Instructions {
            get;
            set;
        }
        int ReadHash { get; }
        string LinearId8 { get; }
    }
}
