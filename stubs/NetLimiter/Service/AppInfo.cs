// Stand-in for the service's record of an application.
namespace NetLimiter.Service
{
	public class AppInfo
	{
		public string Name { get; set; }
		public string Path { get; set; }
	}
}
