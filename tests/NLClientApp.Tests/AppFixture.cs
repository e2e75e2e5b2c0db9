using NetLimiter.Service;
using NLClientApp.Core.Commands;
using NLClientApp.Core.ViewModels;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NLClientApp.Tests
{
	/// <summary>
	/// The registrations that the tests use, made with App.xaml.cs's lines, and a connected stand-in with two apps:
	/// the browser with two connections and a filter with a limit rule, the mail with nothing
	/// </summary>
	static class AppFixture
	{
		static AppFixture()
		{
			MainVM.Current.RegisterPlugin(new Core.PluginRegistration() { Id = "Info" });
			MainVM.Current.RegisterPlugin(new Core.PluginRegistration() { Id = "Filters", CheckLicense = (lic) => lic.SupporetedFeatures.IsSupported(ProductFeatures.Firewall) });
			MainVM.Current.RegisterOptionsPage(new Core.Options.OptionsPageRegistration() { Id = "ClientGeneral" });
			MainVM.Current.RegisterOptionsPage(new Core.Options.OptionsPageRegistration() { Id = "ServiceBlocker", CheckLicense = (lic) => lic.SupporetedFeatures.IsSupported(ProductFeatures.Blocker) });

			MainVM.Current.RegisterContextCommand(new SingleContextCommand<Core.TreeListView.TreeListViewNode>("CollapseAllNodes", ContextCommandGroup.GroupTreeView, Core.MarkupExtensions.LangExtension.GetString("CtxMenuCollapseChildren"), Core.MarkupExtensions.LangExtension.GetString("CtxMenuCollapseChildren"),
				(sender, obj) => obj.CollapseAll(),
				null));

			MainVM.Current.RegisterContextCommand(new MultiContextCommand<Core.ViewModels.NLNodeVM>("KillCnns", ContextCommandGroup.GroupDelete,
				obj => obj is Core.ViewModels.NLCnnNodeVM ? Core.MarkupExtensions.LangExtension.GetString("CtxMenuKillConnection") : Core.MarkupExtensions.LangExtension.GetString("CtxMenuKillConnections"),
				obj => obj is Core.ViewModels.NLCnnNodeVM ? Core.MarkupExtensions.LangExtension.GetString("CtxMenuKillConnection") : Core.MarkupExtensions.LangExtension.GetString("CtxMenuKillConnections"),
				() => Core.MarkupExtensions.LangExtension.GetString("CtxMenuKillConnections"),
				() => Core.MarkupExtensions.LangExtension.GetString("CtxMenuKillConnections"),
				(sender, obj) => DefaultCommands.KillCnns(sender, obj),
				null)
			);

			MainVM.Current.RegisterContextCommand(new SingleContextCommand<Core.ViewModels.RuleVM>("ShowFilterInfo",
				ContextCommandGroup.GroupShow,
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuShowFilterInfo"),
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuShowFilterInfoDesc"),
				(sender, obj) => DefaultCommands.ShowInfoView(obj.Filter),
				null,
				(lic) => lic.SupporetedFeatures.IsSupported(ProductFeatures.Firewall)));

			MainVM.Current.RegisterContextCommand(new MultiContextCommand<Core.ViewModels.RuleVM>("DisableRules", ContextCommandGroup.GroupModify,
				obj => Core.MarkupExtensions.LangExtension.GetString("CtxMenuDisableRule"),
				obj => Core.MarkupExtensions.LangExtension.GetString("CtxMenuDisableRule"),
				() => Core.MarkupExtensions.LangExtension.GetString("CtxMenuDisableRules"),
				() => Core.MarkupExtensions.LangExtension.GetString("CtxMenuDisableRules"),
				(sender, list) => DefaultCommands.EnableRules(sender, list, false),
				list => list.Any(x => x.IsEnabled)));

			MainVM.Current.RegisterContextCommand(new SingleContextCommand<Core.ViewModels.INodeWithFilter>("DeleteRules", ContextCommandGroup.GroupModify,
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuDeleteRules"),
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuDeleteRulesDesc"),
				(sender, obj) => DefaultCommands.DeleteAllRules(sender, obj),
				obj => obj.NodeFilters.SelectMany(x => x.Rules).Any()));

			MainVM.Current.RegisterContextCommand(new MultiContextCommand<Core.ViewModels.AppVM>("DeleteApps", ContextCommandGroup.GroupModify,
				obj => Core.MarkupExtensions.LangExtension.GetString("CtxMenuDeleteApp"),
				obj => Core.MarkupExtensions.LangExtension.GetString("CtxMenuDeleteApp"),
				() => Core.MarkupExtensions.LangExtension.GetString("CtxMenuDeleteApps"),
				() => Core.MarkupExtensions.LangExtension.GetString("CtxMenuDeleteApps"),
				(sender, list) => DefaultCommands.Delete(sender, list)));
		}

		public static NLClient Connect()
		{
			MainVM.Current.ConnectLocally(1, false);
			var client = MainVM.Current.ActiveClient;
			client.Apps.Add(new AppInfo { Name = "browser", Path = @"C:\browser.exe" });
			client.Apps.Add(new AppInfo { Name = "mail", Path = @"C:\mail.exe" });
			client.Connections.Add(new ConnectionInfo { AppPath = @"C:\browser.exe", BytesIn = 100 });
			client.Connections.Add(new ConnectionInfo { AppPath = @"C:\browser.exe", BytesOut = 50 });
			var filter = new Filter { Name = "browser", Path = @"C:\browser.exe" };
			client.Filters.Add(filter);
			client.Rules.Add(new Rule { FilterId = filter.Id, Type = RuleType.Limit, Value = 1000, IsEnabled = true });
			MainVM.Current.Refresh();
			return client;
		}

		public static string[] Offered(params object[] selection) => MainVM.Current.GetContextCommands(selection).Select(x => x.Id).ToArray();

		public static string Name(string id, params object[] selection) => MainVM.Current.GetContextCommands(selection).Single(x => x.Id == id).GetName(selection);

		public static void Run(string id, params object[] selection) => MainVM.Current.GetContextCommands(selection).Single(x => x.Id == id).Execute(null, selection);
	}
}
