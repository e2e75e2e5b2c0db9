// Stand-in for the licence of an unregistered NetLimiter service: it supports no feature, and nothing can set one.
namespace NetLimiter.Service
{
	public class NLLicense
	{
		public ProductFeatures SupporetedFeatures => ProductFeatures.None;
	}
}
