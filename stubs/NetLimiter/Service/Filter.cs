// Stand-in for the service's record of a filter: one app's traffic, or a Store package's (its folder in Path).
using System;

namespace NetLimiter.Service
{
	public class Filter
	{
		public Guid Id { get; set; } = Guid.NewGuid();
		public string Name { get; set; }
		public string Path { get; set; }
		public bool IsPackage { get; set; }
		public bool IsPredefined { get; set; }
	}
}
