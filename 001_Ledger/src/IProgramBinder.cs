/*
 * A binder that builds the code package of one program (CodeBundle); ApiRouter keeps them
 * sorted by program id.
 */
using System.Threading;
using BelteRia.Identity;

namespace Ledger;

public partial interface IProgramBinder
{
    ShortId ProgramId { get; }

    ICode Bind(ICodeApi codeApi, bool forwarded, CancellationToken cancellationToken);
}
