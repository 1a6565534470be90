/*
 * The kind of one entry of a model archive; it chooses the entry's file extension.
 */
namespace BelteRia.Reference;

public enum Extension
{
    LBD,
    Meta,
    Content,
    Txn,
    Txf
}
