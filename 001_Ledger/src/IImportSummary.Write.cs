/*
 * What ApiRouter.Write reads of each import summary its reader gives: the program the records
 * belong to (Cache) and the element their content and errors go to (Codes), the records that could
 * not be read (Errors), the key or serial setting and the temporal setting of the import, and the
 * source of the content to deposit (null when there is nothing to deposit).
 */
using System.Collections.Generic;
using BelteRia.Identity;

namespace Ledger;

public partial interface IImportSummary
{
    ShortId Cache { get; }

    ShortId Codes { get; }

    ICollection<IRecordHeader> Errors { get; }

    nint Configuration { get; }

    int Temporal { get; }

    IImportSource? Source { get; }
}
