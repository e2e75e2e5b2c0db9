using NetLimiter.Service;
using System;

namespace NLClientApp.Core.ViewModels
{
	// The filter of a Store package: the apps in its folder
	public class StorePackageFilterVM : FilterVM
	{
		public StorePackageFilterVM(Filter filter) : base(filter)
		{
		}

		public string Folder => Filter.Path;

		public override bool Matches(AppVM app) => app.Path.StartsWith(Folder + "\\", StringComparison.OrdinalIgnoreCase);
	}
}
