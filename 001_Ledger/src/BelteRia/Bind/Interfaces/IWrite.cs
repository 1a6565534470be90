/*
 * A write of the bind API, the bytes to store under a program code; WriteOperation holds one.
 */
namespace BelteRia.Bind.Interfaces;

public partial interface IWrite
{
    int Pcr { get; set; }

    byte[] Binary { get; set; }

    int ReadHash { get; }

    string LinearId8 { get; }
}
