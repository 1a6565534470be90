/*
 * The bind API's client contract; RealmClient2 implements it. No caller goes through the
 * interface, so it names no members.
 */
namespace BelteRia.Bind.Interfaces;

public partial interface IHyper
{
}
