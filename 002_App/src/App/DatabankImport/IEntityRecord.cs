/*
 * Read-only contract with getters only, so implementers decide how each value is supplied.
 */
using System.Collections.Generic;

#nullable enable

namespace App.DatabankImport {
  public interface IEntityRecord {
    BelteRia.Identity.Id8 EntityId { get; }
    IEnumerable<byte[]> Data { get; }
    BelteRia.Reference.Extension Extension { get; }
  }
}
