/*
 * Holds the application's one shared state: the connection to the local service, the view-model
 * lists built from it, and the registries of plugins, options pages and context commands. Modules
 * register their parts once, and the getters filter them through IsLicensed against the active
 * client's license. ConnectLocally sets ActiveClient and calls Refresh, which replaces every list
 * with new objects and raises one PropertyChanged for all properties, so bound views pick up the
 * new instances. ShowPlugin raises the same event and then PluginShowing.
 */
using NetLimiter.Service;
using NLClientApp.Core.Commands;
using NLClientApp.Core.Options;
using NLClientApp.Core.Settings;
using NLog;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;

namespace NLClientApp.Core.ViewModels
{
	public class MainVM : INotifyPropertyChanged
	{
		static readonly Logger Logger = LogManager.GetCurrentClassLogger();

		readonly List<PluginRegistration> plugins = new List<PluginRegistration>();
		readonly List<OptionsPageRegistration> optionsPages = new List<OptionsPageRegistration>();
		readonly List<ContextCommand> contextCommands = new List<ContextCommand>();
		/// <summary>
		/// Ended connections as the client returned them at the last Refresh; CnnHistoryNodes reads
		/// them in reverse.
		/// </summary>
		List<ConnectionInfo> endedCnns = new List<ConnectionInfo>();

		public static MainVM Current { get; } = new MainVM();

		public event PropertyChangedEventHandler PropertyChanged;

		// Raised by ShowPlugin with the plugin's id; MainWindow opens the plugin's view
		public event Action<string> PluginShowing;

		public NLClient ActiveClient { get; private set; }

		public List<AppVM> Apps { get; private set; } = new List<AppVM>();

		public List<FilterVM> Filters { get; private set; } = new List<FilterVM>();

		public List<RuleVM> Rules { get; private set; } = new List<RuleVM>();

		public List<NLAppNodeVM> AppNodes { get; private set; } = new List<NLAppNodeVM>();

		public List<NLCnnNodeVM> CnnLogNodes { get; private set; } = new List<NLCnnNodeVM>();

		public object InfoObject { get; set; }

		// The node whose traffic the Stats2 and CnnHist views show; null for all
		public INodeWithFilter StatsNode { get; set; }

		public IEnumerable<RuleVM> PriorityRules => Rules.Where(x => x.Rule.Type == RuleType.Priority);

		public IEnumerable<RuleVM> BlockRules => Rules.Where(x => x.Rule.Type == RuleType.Block);

		/// <summary>
		/// With no StatsNode every app counts; otherwise an app counts when any of the node's
		/// filters matches it.
		/// </summary>
		public IEnumerable<AppVM> StatsApps => Apps.Where(x => StatsNode == null || StatsNode.NodeFilters.Any(f => f.Matches(x)));

		// The ended connections of StatsApps, the newest first
		public IEnumerable<NLCnnNodeVM> CnnHistoryNodes
		{
			get
			{
				var paths = StatsApps.Select(x => x.Path).ToList();
				// Filtering by app path happens only when a StatsNode is set; the result is then
				// capped at CnnHistoryLength, e.g. 100 by default, and each read builds new node
				// objects.
				return Enumerable.Reverse(endedCnns).Where(x => StatsNode == null || paths.Contains(x.AppPath))
					.Take(GeneralSettings.Default.CnnHistoryLength).Select(x => new NLCnnNodeVM(x));
			}
		}

		public IEnumerable<PluginRegistration> Plugins => plugins.Where(x => IsLicensed(x.CheckLicense));

		public IEnumerable<OptionsPageRegistration> OptionsPages => optionsPages.Where(x => IsLicensed(x.CheckLicense));

		public void RegisterPlugin(PluginRegistration plugin) => plugins.Add(plugin);

		public void RegisterOptionsPage(OptionsPageRegistration page) => optionsPages.Add(page);

		public void RegisterContextCommand(ContextCommand command) => contextCommands.Add(command);

		/// <summary>
		/// A null check needs no license; any other check fails while no client is connected.
		/// </summary>
		public bool IsLicensed(Func<NLLicense, bool> checkLicense) => checkLicense == null || ActiveClient != null && checkLicense(ActiveClient.License);

		/// <summary>
		/// Keeps registration order, which ContextMenuFiller keeps within each menu section.
		/// </summary>
		public IEnumerable<ContextCommand> GetContextCommands(IList selection) => contextCommands.Where(x => IsLicensed(x.CheckLicense) && x.CanExecute(selection));

		public void ConnectLocally(int attempts, bool showErrors)
		{
			// Attempts count from 1; e.g. with attempts 3, failures on tries 1 and 2 are each
			// followed by a one-second pause, and a failure on try 3 ends the loop.
			for (int i = 1; ; i++)
			{
				try
				{
					var client = new NLClient();
					client.Connect("localhost");
					// ActiveClient is set only after Connect succeeds, so a failed attempt leaves
					// the previous client in place.
					ActiveClient = client;
					Refresh();
					return;
				}
				catch (Exception ex)
				{
					Logger.Warn(ex, "Connect attempt {0} failed", i);
					if (i >= attempts)
					{
						if (showErrors)
						{
							// With showErrors the last exception goes to the caller; without it
							// the method returns with ActiveClient unchanged.
							throw;
						}
						return;
					}
					Thread.Sleep(1000);
				}
			}
		}

		// Rebuilds the view models from the active client; expanded nodes stay expanded
		public void Refresh()
		{
			var client = ActiveClient;
			// Expansion state is saved by app path before AppNodes is replaced, so the rebuilt
			// node for the same path takes it over.
			var expanded = AppNodes.ToDictionary(x => x.App.Path, x => x.IsExpanded);

			// Package filters get StorePackageFilterVM, whose Matches tests folder membership
			// instead of an exact path.
			Filters = client.Filters.Select(x => x.IsPackage ? new StorePackageFilterVM(x) : new FilterVM(x)).ToList();
			Rules = new List<RuleVM>();
			foreach (var rule in client.Rules)
			{
				// Each rule is attached to the FilterVM with its FilterId, both in that filter's
				// Rules and in the flat Rules list; quota rules get QuotaRuleVM.
				var filter = Filters.First(x => x.Filter.Id == rule.FilterId);
				var ruleVM = rule.Type == RuleType.Quota ? new QuotaRuleVM(rule, filter) : new RuleVM(rule, filter);
				filter.Rules.Add(ruleVM);
				Rules.Add(ruleVM);
			}

			endedCnns = client.EndedConnections.ToList();
			// Active and ended connections together feed the log and the traffic per app; e.g. an
			// active connection of 100 in and 50 out plus an ended one of 20 in and 30 out give
			// the app Traffic 200.
			var cnns = client.Connections.Concat(endedCnns).ToList();
			CnnLogNodes = cnns.Select(x => new NLCnnNodeVM(x)).ToList();
			Apps = client.Apps.Select(a => new AppVM(a, cnns.Where(x => x.AppPath == a.Path).Sum(x => x.BytesIn + x.BytesOut))).ToList();
			// App nodes get only the active connections as children, and every filter that matches
			// the app.
			AppNodes = Apps.Select(a => new NLAppNodeVM(a, Filters.Where(x => x.Matches(a)), client.Connections.Where(x => x.AppPath == a.Path))
			{
				// An app seen in the previous Refresh keeps its state; a new one starts from the
				// ExpandApps setting.
				IsExpanded = expanded.TryGetValue(a.Path, out bool isExpanded) ? isExpanded : GeneralSettings.Default.ExpandApps
			}).ToList();

			OnChanged();
		}

		public void ShowPlugin(string id)
		{
			// Raised first, so views bound to InfoObject or StatsNode, which the callers set just
			// before, update before the window is shown.
			OnChanged();
			PluginShowing?.Invoke(id);
		}

		void OnChanged()
		{
			// An empty property name tells WPF bindings that every property of this object may
			// have changed.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
		}
	}
}
