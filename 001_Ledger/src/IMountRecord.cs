/*
 * Declares a mount record holding the ArityKind mounting, immutable, transient and
 * CsMeta/CsContent flags, text fields, identifiers, an allocation time and a latency.
 */
using System;

namespace Ledger
{
    public interface IMountRecord
    {
        ArityKind Mounting { get; set; }

        bool Immutable { get; set; }

        bool CsMeta { get; set; }

        bool CsContent { get; set; }

        String Culture { get; set; }

        string Title { get; set; }

        string Dictionary { get; set; }

        string ApparatusId { get; set; }

        string ApplianceId { get; set; }

        string ProgramId { get; set; }

        string Meta { get; set; }

        bool Transient { get; set; }

        DateTime Allocated { get; set; }

        /// <summary>
        /// The contract sets no unit for Latency; it only requires a long.
        /// </summary>
        long Latency { get; set; }

        int ReadHash { get; }

        string LinearId8 { get; }
    }
}
