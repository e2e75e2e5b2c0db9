// Stand-in for the service's record of a connection of an application.
namespace NetLimiter.Service
{
	public class ConnectionInfo
	{
		public string AppPath { get; set; }
		public string LocalAddress { get; set; }
		public string RemoteAddress { get; set; }
		public long BytesIn { get; set; }
		public long BytesOut { get; set; }
	}
}
