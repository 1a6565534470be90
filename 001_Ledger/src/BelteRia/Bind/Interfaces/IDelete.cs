/*
 * A delete of the bind API, one record id under a program code; DeletableRecord holds one.
 */
namespace BelteRia.Bind.Interfaces;

public partial interface IDelete
{
    int Pcr { get; set; }

    string RecordId { get; set; }

    int ReadHash { get; }

    string LinearId8 { get; }
}
