using NetLimiter.Service;

namespace NLClientApp.Core.ViewModels
{
	public class AppVM
	{
		public AppVM(AppInfo app, long traffic)
		{
			App = app;
			Traffic = traffic;
		}

		public AppInfo App { get; }

		public string Name => App.Name;

		public string Path => App.Path;

		// Bytes in and out of all the app's connections
		public long Traffic { get; }

		public override string ToString()
		{
			return $"{Name} ({Path}), {Traffic} B";
		}
	}
}
