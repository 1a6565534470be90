/*
 * RealmClient2.Write serialises each element of a collection with its element type given at
 * run time; ReferenceStore holds this form of Serialize.
 */
namespace Ledger;

public partial interface IBinaryCodec
{
    byte[] Serialize(object value, System.Type type, BelteRia.Reference.Compress compress);
}
