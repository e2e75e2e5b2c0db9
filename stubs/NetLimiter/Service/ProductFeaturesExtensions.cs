// Stand-in for NetLimiter's test of a licence's features.
namespace NetLimiter.Service
{
	public static class ProductFeaturesExtensions
	{
		public static bool IsSupported(this ProductFeatures features, ProductFeatures feature) => (features & feature) == feature;
	}
}
