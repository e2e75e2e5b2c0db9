// Stand-in for Veltabex's run-as helper: the switch with which the client starts itself to start the NetLimiter service.
namespace Veltabex.Wpf
{
	public static class RunAsHelper
	{
		public const string StartNetLimiterServiceArgs = "/startnlsvc";
	}
}
