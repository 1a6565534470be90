/*
 * The format a DataWriter commits a model in.
 */
namespace BelteRia.Interchange;

public enum Mime
{
    Json
}
