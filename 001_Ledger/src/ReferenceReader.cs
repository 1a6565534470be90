/*
 * The reader ApiRouter.Write feeds every written record into. It keeps one import summary (a
 * Proposal) per program, in program order, found through the codec's registry by the record's
 * program code. A record with no bytes cannot be read and is listed among the program's errors;
 * any other becomes one inserted row of the program's content, with the record's bytes (Base64)
 * as its single cell (the bytes are kept as written, so the culture formats nothing). The statement of the content is the program's name, closed by a null
 * character when the writer asks for one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger;

internal sealed partial class ReferenceReader
{
    private readonly IBinaryCodec codec;
    private readonly SortedList<long, Proposal> summaries = new SortedList<long, Proposal>();

    public ReferenceReader(IBinaryCodec codec)
    {
        this.codec = codec;
    }

    public IEnumerable<IImportSummary> Encoded => summaries.Values;

    public void Write(int pcr, byte[] binary, CultureInfo culture, bool nullCharacter)
    {
        IProgramDescriptor program = codec.Registry.GetProgram(pcr) ?? throw new IncidentException((ShortId)"5K6FJRIG");
        ShortId programId = ShortId.Parse(program.ProgramId);
        if (!summaries.TryGetValue(programId.Key, out Proposal? summary))
        {
            summary = new Proposal(programId, ShortId.CreateRandom(), program, null!);
            summary.Statement = nullCharacter ? program.Name + "\0" : program.Name;
            summaries.Add(programId.Key, summary);
        }

        summary.Length++;
        if (binary.Length == 0)
        {
            summary.Errors.Add(new InstructionRecord(summary.Length, pcr, binary, OperationType.Insert));
            return;
        }

        summary.Inserts++;
        summary.Add(new Instance(pcr, OperationType.Insert.ToString(),
            new IKeyValueEntry[] { new RegisterEntry(summary.Length, Convert.ToBase64String(binary)) }));
    }
}
