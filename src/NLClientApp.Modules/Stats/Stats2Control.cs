/*
 * A list control that hands its base the MainVM.StatsApps property name.
 */
using NLClientApp.Core;
using NLClientApp.Core.ViewModels;

namespace NLClientApp.Stats
{
	public class Stats2Control : ListCtrl
	{
		public Stats2Control() : base(nameof(MainVM.StatsApps))
		{
		}
	}
}
