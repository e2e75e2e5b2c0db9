using NLClientApp.Core.ViewModels;
using Xunit;

namespace NLClientApp.Tests
{
	public class CommandsTests
	{
		[Fact]
		public void CommandsAreOfferedByTheSelectionsTypeCountAndValidator()
		{
			AppFixture.Connect();
			var browser = MainVM.Current.AppNodes[0];
			var mail = MainVM.Current.AppNodes[1];
			Assert.Equal(new[] { "CollapseAllNodes", "KillCnns", "DeleteRules" }, AppFixture.Offered(browser));
			Assert.Equal(new[] { "CollapseAllNodes", "KillCnns" }, AppFixture.Offered(mail));
			Assert.Equal(new[] { "KillCnns" }, AppFixture.Offered(browser, mail));
			Assert.Equal(new[] { "DeleteApps" }, AppFixture.Offered(browser.App, mail.App));

			AppFixture.Run("DisableRules", MainVM.Current.Rules[0]);
			Assert.False(MainVM.Current.ActiveClient.Rules[0].IsEnabled);
			Assert.Empty(AppFixture.Offered(MainVM.Current.Rules[0]));
		}

		[Fact]
		public void NamesSayOneItemOrMany()
		{
			AppFixture.Connect();
			var browser = MainVM.Current.AppNodes[0];
			Assert.Equal("Kill connection", AppFixture.Name("KillCnns", browser.Children[0]));
			Assert.Equal("Kill connections", AppFixture.Name("KillCnns", browser));
			Assert.Equal("Delete applications", AppFixture.Name("DeleteApps", browser.App, MainVM.Current.Apps[1]));
		}

		[Fact]
		public void KillCnnsEndsTheConnectionsOfAnAppNode()
		{
			var client = AppFixture.Connect();
			AppFixture.Run("KillCnns", MainVM.Current.AppNodes[0]);
			Assert.Empty(client.Connections);
			Assert.Empty(MainVM.Current.AppNodes[0].Children);
			Assert.Equal(2, System.Linq.Enumerable.Count(MainVM.Current.CnnHistoryNodes));
		}

		[Fact]
		public void DeleteRulesOfANodeThenItsApp()
		{
			var client = AppFixture.Connect();
			AppFixture.Run("DeleteRules", MainVM.Current.AppNodes[0]);
			Assert.Empty(client.Rules);
			AppFixture.Run("DeleteApps", MainVM.Current.Apps[0]);
			Assert.Equal("mail", Assert.Single(client.Apps).Name);
		}

		[Fact]
		public void CollapseAllCollapsesTheNodesBelow()
		{
			AppFixture.Connect();
			var browser = MainVM.Current.AppNodes[0];
			browser.Children[1].IsExpanded = true;
			AppFixture.Run("CollapseAllNodes", browser);
			Assert.False(browser.Children[1].IsExpanded);
			Assert.True(browser.IsExpanded);
		}
	}
}
