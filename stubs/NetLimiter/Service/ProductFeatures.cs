// Stand-in for NetLimiter's product features, the parts of the program that a licence may support.
using System;

namespace NetLimiter.Service
{
	[Flags]
	public enum ProductFeatures
	{
		None = 0,
		Firewall = 1,
		Blocker = 2,
		Statistics = 4,
		DataLimit = 8
	}
}
