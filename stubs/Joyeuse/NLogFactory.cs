// Stand-in for Joyeuse's logger factory: NLog.Extensions.Logging's factory under this name.
using NLog.Extensions.Logging;

namespace Joyeuse
{
	public class NLogFactory : NLogLoggerFactory
	{
	}
}
