namespace BelteRia.Interchange.Interfaces;

public partial interface IBaseData
{
    int NativeCode { get; }
}
