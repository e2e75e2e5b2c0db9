// Stand-in for the service's record of a rule on a filter's traffic.
using System;

namespace NetLimiter.Service
{
	public class Rule
	{
		public Guid Id { get; set; } = Guid.NewGuid();
		public Guid FilterId { get; set; }
		public RuleType Type { get; set; }
		public long Value { get; set; }
		public long Used { get; set; }
		public bool IsEnabled { get; set; }
		public string HotKey { get; set; }
	}
}
