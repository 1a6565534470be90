/*
 * The compression setting that travels with a serialized payload. The members are those the
 * code names.
 */
namespace BelteRia.Reference;

public enum Compress
{
    None = 0,
    GZip = 1,
    Gz = 2,
    BROTLI_BEST = 3,
}
