using NLClientApp.Core.ViewModels;
using System.Linq;
using Xunit;

namespace NLClientApp.Tests
{
	public class MainVMTests
	{
		[Fact]
		public void TheUnregisteredServiceRefusesWhatNeedsAFeature()
		{
			AppFixture.Connect();
			Assert.Equal(new[] { "Info" }, MainVM.Current.Plugins.Select(x => x.Id));
			Assert.Equal(new[] { "ClientGeneral" }, MainVM.Current.OptionsPages.Select(x => x.Id));
			Assert.Equal(new[] { "DisableRules" }, AppFixture.Offered(MainVM.Current.Rules[0]));
		}

		[Fact]
		public void RefreshTurnsAppsAndConnectionsIntoNodes()
		{
			AppFixture.Connect();
			var browser = MainVM.Current.AppNodes[0];
			Assert.Equal(2, browser.Children.OfType<NLCnnNodeVM>().Count());
			Assert.Equal(150, browser.App.Traffic);
			Assert.Single(browser.NodeFilters.Single().Rules);
			Assert.Empty(MainVM.Current.AppNodes[1].Children);
			Assert.Empty(MainVM.Current.AppNodes[1].NodeFilters);
		}

		[Fact]
		public void RefreshKeepsACollapsedNodeCollapsed()
		{
			AppFixture.Connect();
			MainVM.Current.AppNodes[0].IsExpanded = false;
			MainVM.Current.Refresh();
			Assert.Equal(new[] { false, true }, MainVM.Current.AppNodes.Select(x => x.IsExpanded));
		}
	}
}
