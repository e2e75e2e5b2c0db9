// Stand-in for the kinds of the service's rules.
namespace NetLimiter.Service
{
	public enum RuleType
	{
		Limit,
		Quota,
		Priority,
		Block
	}
}
