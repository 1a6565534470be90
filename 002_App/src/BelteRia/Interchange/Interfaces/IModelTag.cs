/*
 * A tag list item of a model part; the importers build these lists empty.
 */
namespace BelteRia.Interchange.Interfaces;

public partial interface IModelTag
{
}
