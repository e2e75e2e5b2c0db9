/*
 * Carries out the context-menu actions on view models: input comes from EditDialog or Confirm, the
 * wrapped service objects are changed in place, and each change is sent to the client before one
 * Refresh rebuilds every list. Client is read anew on each call, so the actions follow whichever
 * client MainVM holds at that moment.
 */
using NetLimiter.Service;
using NLClientApp.Core.MarkupExtensions;
using NLClientApp.Core.TreeListView;
using NLClientApp.Core.ViewModels;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace NLClientApp.Core.Commands
{
	// The actions of the context commands; each change goes through the active client, then MainVM refreshes
	public static class DefaultCommands
	{
		static NLClient Client => MainVM.Current.ActiveClient;

		public static void KillCnns(object sender, IEnumerable<NLNodeVM> nodes)
		{
			foreach (var node in nodes)
			{
				// A connection node is killed itself; an app node stands for all its child nodes,
				// which NLAppNodeVM builds only from NLCnnNodeVM items.
				var cnnNodes = node is NLCnnNodeVM ? new List<TreeListViewNode> { node } : node.Children;
				foreach (NLCnnNodeVM cnnNode in cnnNodes)
				{
					Client.KillConnection(cnnNode.Connection);
				}
			}
			MainVM.Current.Refresh();
		}

		public static void ShowInfoView(object obj)
		{
			MainVM.Current.InfoObject = obj;
			MainVM.Current.ShowPlugin("Info");
		}

		public static void ShowQuotaStatus(QuotaRuleVM rule) => ShowInfoView(rule);

		public static void ShowStats(INodeWithFilter node)
		{
			MainVM.Current.StatsNode = node;
			MainVM.Current.ShowPlugin("Stats2");
		}

		public static void ShowCnnHist(INodeWithFilter node)
		{
			MainVM.Current.StatsNode = node;
			MainVM.Current.ShowPlugin("CnnHist");
		}

		// A limit rule on the node's first filter, or on a new filter for the app when it has none
		public static void AddRule(object sender, INodeWithFilter node)
		{
			// Cancel returns null and text that is not a whole number fails TryParse, e.g. "1.5";
			// both leave without any change.
			if (!long.TryParse(EditDialog.Ask(LangExtension.GetString("CtxMenuAddRule"), ""), out long value))
			{
				return;
			}

			var filter = node.NodeFilters.FirstOrDefault()?.Filter;
			if (filter == null)
			{
				// A node without filters is taken as an app node, and a filter named after the app
				// and set to its path is added first, so the rule has a filter to point at.
				var app = ((NLAppNodeVM)node).App;
				filter = new Filter { Name = app.Name, Path = app.Path };
				Client.AddFilter(filter);
			}
			// The entered number becomes the limit's Value, and the rule starts enabled.
			Client.AddRule(new Rule { FilterId = filter.Id, Type = RuleType.Limit, Value = value, IsEnabled = true });
			MainVM.Current.Refresh();
		}

		public static void Edit(object sender, RuleVM rule)
		{
			// The dialog starts with the current value; on Cancel or a non-number the rule stays
			// as it was.
			if (long.TryParse(EditDialog.Ask(LangExtension.GetString("CtxMenuEditRule"), rule.Rule.Value.ToString()), out long value))
			{
				rule.Rule.Value = value;
				UpdateRules(new[] { rule });
			}
		}

		public static void Edit(object sender, FilterVM filter)
		{
			var name = EditDialog.Ask(LangExtension.GetString("CtxMenuEditFilter"), filter.Filter.Name);
			// Cancel (null) and an empty name both leave the filter unchanged.
			if (!string.IsNullOrEmpty(name))
			{
				filter.Filter.Name = name;
				Client.UpdateFilter(filter.Filter);
				MainVM.Current.Refresh();
			}
		}

		public static void EnableRules(object sender, IEnumerable<RuleVM> rules, bool enable)
		{
			foreach (var rule in rules)
			{
				rule.Rule.IsEnabled = enable;
			}
			UpdateRules(rules);
		}

		public static void ResetQuotas(object sender, IEnumerable<QuotaRuleVM> rules, bool confirm)
		{
			// With confirm false the question is skipped; with true, only a Yes answer goes on.
			if (!confirm || Confirm(LangExtension.GetString("CtxMenuResetQuotaRules")))
			{
				foreach (var rule in rules)
				{
					rule.Rule.Used = 0;
				}
				UpdateRules(rules);
			}
		}

		// Sets the quotas' used bytes to the traffic that their filters' apps have had
		public static void InitQuotas(object sender, IEnumerable<QuotaRuleVM> rules, bool confirm)
		{
			if (!confirm || Confirm(LangExtension.GetString("CtxMenuInitQuotasFromStats")))
			{
				foreach (var rule in rules)
				{
					// Matches is virtual, so a package filter sums every app under its folder;
					// e.g. two matching apps with 300 and 200 bytes set Used to 500.
					rule.Rule.Used = MainVM.Current.Apps.Where(x => rule.Filter.Matches(x)).Sum(x => x.Traffic);
				}
				UpdateRules(rules);
			}
		}

		public static void DeleteAllRules(object sender, INodeWithFilter node) => Delete(sender, node.NodeFilters.SelectMany(x => x.Rules));

		public static void Delete(object sender, IEnumerable<RuleVM> rules)
		{
			// The rules are copied into a list before the first removal, so a lazy sequence such
			// as the SelectMany from DeleteAllRules is evaluated once, up front.
			foreach (var rule in rules.ToList())
			{
				Client.RemoveRule(rule.Rule);
			}
			MainVM.Current.Refresh();
		}

		public static void Delete(object sender, IEnumerable<FilterVM> filters)
		{
			foreach (var filter in filters)
			{
				Client.RemoveFilter(filter.Filter);
			}
			MainVM.Current.Refresh();
		}

		public static void Delete(object sender, IEnumerable<AppVM> apps)
		{
			foreach (var app in apps)
			{
				Client.RemoveApp(app.App);
			}
			MainVM.Current.Refresh();
		}

		// A key gesture such as Ctrl+Alt+L that turns the rule on and off
		public static void EditHotKey(object sender, RuleVM rule)
		{
			var hotKey = EditDialog.Ask(LangExtension.GetString("CtxMenuEditRuleHotKey"), rule.Rule.HotKey);
			try
			{
				// Only text that KeyGestureConverter accepts is stored; if conversion throws, the
				// hotkey stays as it was.
				new KeyGestureConverter().ConvertFromInvariantString(hotKey);
			}
			catch
			{
				return;
			}
			// MainWindow rebuilds its key bindings from the rules on the PropertyChanged that the
			// Refresh raises.
			rule.Rule.HotKey = hotKey;
			UpdateRules(new[] { rule });
		}

		public static void OpenFolder(object sender, AppVM app)
		{
			// /select opens the app's folder with its file selected; the quotes keep paths with
			// spaces whole.
			Process.Start("explorer.exe", $"/select,\"{app.Path}\"");
		}

		public static void OpenFolder(object sender, StorePackageFilterVM filter)
		{
			Process.Start("explorer.exe", $"\"{filter.Folder}\"");
		}

		/// <summary>
		/// Every given rule is sent to the client before a single Refresh for all of them.
		/// </summary>
		static void UpdateRules(IEnumerable<RuleVM> rules)
		{
			foreach (var rule in rules)
			{
				Client.UpdateRule(rule.Rule);
			}
			MainVM.Current.Refresh();
		}

		/// <summary>
		/// The question is shown as the text with a trailing "?" and as the title; only Yes returns
		/// true.
		/// </summary>
		static bool Confirm(string question) => MessageBox.Show(question + "?", question, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
	}
}
