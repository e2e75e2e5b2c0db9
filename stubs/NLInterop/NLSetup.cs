// Stand-in for NetLimiter's setup helpers: it starts the NetLimiter service through the Windows service manager.
using System.ServiceProcess;

namespace NLInterop
{
	public static class NLSetup
	{
		public static void StartNLSvc()
		{
			using (var service = new ServiceController("nlsvc"))
			{
				service.Start();
			}
		}
	}
}
