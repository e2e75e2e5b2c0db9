// Stand-in for NetLimiter's logging hub: it holds the logger factory that the client hands it.
using Microsoft.Extensions.Logging;

namespace NetLimiter
{
	public static class Logging
	{
		public static ILoggerFactory LoggerFactory { get; set; }
	}
}
