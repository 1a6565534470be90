/*
 * Checks that the requested result type matches the configured extent, then hands the bytes and
 * compression setting to the codec. When extent is 1, T must be a single value. For any other
 * extent, T must be a collection.
 */
namespace Ledger;

/// <summary>
/// PUBLIC_ACS_RESOLVER
/// </summary>
public sealed class ProductResolver : BelteRia.Bind.Interfaces.IResolver
{
	readonly IBinaryCodec codec;

	readonly int extent;

	public ProductResolver(IBinaryCodec codec, int extent)
	{
		this.codec = codec;
		this.extent = extent;
	}

	public T Product<T>(byte[] binary, BelteRia.Reference.Compress compress)
	{
		// isCollection is true when T can be assigned to the type whose handle
		// EnumerableTypeProvider.CollectionTypeHandle returns.
		var isCollection = System.Reflection.IntrospectionExtensions.GetTypeInfo(System.Type.GetTypeFromHandle(EnumerableTypeProvider.CollectionTypeHandle())).IsAssignableFrom(System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(T)));
		
		if (isCollection)
		{
			if (extent == 1) { throw new System.Exception("Product does not accept a Collection when Extent equals 1"); };
		}
		
		// For example, extent 3 with a single-value T throws here, while extent 1 with a
		// single-value T goes on to decoding.
		if (!isCollection && extent != 1) { throw new System.Exception("Product expects Collection<" + typeof(T).Name + "> when Extent is not equal 1"); };
		
		return codec.Deserialize<T>(binary, compress);
	}
}
