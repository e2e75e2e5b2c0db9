/*
 * Sets up the WPF application. It hooks unhandled dispatcher exceptions and, on startup, captures
 * the UI synchronization context and applies the saved accent colours. It then registers with
 * MainVM.Current the plugin views, options pages and context-menu commands that the rest of the
 * client offers. Each registration pairs an id and localized strings with a factory or action
 * delegate, so controls and pages are built only when those delegates are invoked; some also carry
 * a license predicate tested against the license's supported features. Settings are saved when the
 * Windows session ends, and Locktime.Wpf string lookup is redirected to the app's own table.
 */
using NLClientApp.MainWindow;
using NLog;
using System;
using System.Linq;
using System.Windows.Input;
using Locktime.Wpf;
using System.Windows.Threading;
using NLClientApp.Core;
using NLClientApp.Core.ViewModels;
using NLClientApp.Info;
using NLClientApp.Activity;
using NLClientApp.Applications;
using NLClientApp.CnnHistory;
using NLClientApp.CnnLog;
using NLClientApp.Filters;
using NLClientApp.Networks;
using NLClientApp.Rules;
using NLClientApp.Stats;
using NLClientApp.TrafficChart2;
using NLClientApp.Priorities;
using NLClientApp.Chart;
using NLClientApp.Modules.Blocker;
using NetLimiter.Service;
using NLClientApp.Modules;
using Locktime.Wpf.Controls;
using Locktime.Wpf.Theming;
using System.Threading;
using NLClientApp.Core.Settings;
using NLClientApp.Core.Commands;

namespace NLClientApp
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : System.Windows.Application
	{
		/// <summary>
		/// Static NLog logger named after this class, shared by every App instance and used for the
		/// startup, exit and construction trace messages.
		/// </summary>
		public static readonly Logger Logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Assigned once in the static constructor, so it is already non-null the first time any
		/// code reads it; the private setter keeps other classes from replacing it.
		/// </summary>
		public static ICommand ChangeSkinCommand { get; private set; }
        public static ICommand ChangeLangCommand { get; private set;  }

        /// <summary>
        /// Captured SynchronizationContext in OnStartup
        /// </summary>
        public SynchronizationContext SynCtx { get; protected set; }

		/// <summary>
		/// Runs once, before the first instance is created or any static member is accessed, so
		/// command initialization is finished before startup begins.
		/// </summary>
		static App()
		{
			ChangeSkinCommand = new RelayCommand((obj) => OnChangeSkinCommand(obj));
        }

		public App()
		{
			Logger.Debug("Application class created");

			// Subscribing in the constructor, before OnStartup runs, means exceptions thrown on
			// the dispatcher during startup and registration also reach this handler.
			this.DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);
		}

		/// <summary>
		/// Shows a message box only when a main window exists but has not finished initializing; in
		/// every other case the handler returns without any visible action. e.Handled is left
		/// unchanged, so whether the application survives the exception is decided elsewhere.
		/// </summary>
		void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
		{
			// to prevent some weird blocking
			if (
				MainWindow != null && 
				!MainWindow.IsInitialized
			)
			{
				// ToString includes the exception type, message, inner exceptions and stack trace,
				// so the box shows full diagnostic text rather than just the message.
				System.Windows.MessageBox.Show(e.Exception.ToString());
			}
		}

		protected override void OnExit(System.Windows.ExitEventArgs e)
		{
			Logger.Debug("OnExit");
			// Calling the base method raises the Exit event, so subscribers elsewhere still run
			// after the log line.
			base.OnExit(e);
		}

		static void OnChangeSkinCommand(object obj)
		{
			
		}

		/// <summary>
		/// Order matters here: the context is captured and the accent applied first, then the base
		/// call raises Startup, and only then are plugins, options pages and commands registered
		/// into MainVM.Current.
		/// </summary>
		protected override void OnStartup(System.Windows.StartupEventArgs e)
		{
			Logger.Trace(">>");

			// OnStartup runs on the UI thread, so this is the dispatcher's context; other code can
			// use SynCtx to post work back to the UI thread.
			SynCtx = SynchronizationContext.Current;

			// The accent is applied only when all three saved values are non-null; if any one is
			// missing, none are applied and the theme keeps its default accent.
			if (MainWindowSettings.Default.Accent1 != null && MainWindowSettings.Default.Accent2 != null && MainWindowSettings.Default.Accent3 != null)
			{
				ThemeManager.Instance.SetAccent(MainWindowSettings.Default.Accent1, MainWindowSettings.Default.Accent2, MainWindowSettings.Default.Accent3);
			}

			base.OnStartup(e);

			// The registration methods read localized names when they run, so the Name and
			// ShortName strings are fixed in whatever language is active at this point.
			RegisterPlugins();
			RegisterOptionsPages();
			RegisterContextCommands();

            // Makes the saved custom title bar choice the default value that WindowEx uses.
            WindowEx.SetCustomTitleBarEnabledDefaultValue(MainWindowSettings.Default.CustomTitleBarEnabled);

			// Assigned after the registrations, which call the Core lookup directly and so do not
			// depend on this redirect; from here on the Locktime.Wpf markup extension resolves ids
			// through the same Core table.
			Locktime.Wpf.MarkupExtensions.LangExtension.GetString = (id) => Core.MarkupExtensions.LangExtension.GetString(id);

            Logger.Trace("<<");
		}

		/// <summary>
		/// Saves settings when the user logs off or Windows shuts down, because OnExit may not get
		/// the chance to run in that situation.
		/// </summary>
		protected override void OnSessionEnding(System.Windows.SessionEndingCancelEventArgs e)
		{
			try
			{
				// Any exception from the save is swallowed, so a failed save neither blocks
				// session end nor prevents the base call below.
				NLSettings.Default.Save();
			}
			catch { }

			// The base call raises the SessionEnding event, where other handlers may still cancel
			// the session end.
			base.OnSessionEnding(e);
		}

		/// <summary>
		/// Each registration supplies a factory lambda, so no control is constructed here;
		/// DefaultWidth and DefaultHeight give the initial size of the plugin's window.
		/// </summary>
		private void RegisterPlugins()
		{
			// Has no CheckLicense, like every entry that omits it, so it is registered without a
			// feature requirement.
			MainVM.Current.RegisterPlugin(new PluginRegistration()
			{
				Creator = () => new InfoCtrl(),
				Id = "Info",
				Name = Core.MarkupExtensions.LangExtension.GetString("PluginsInfoLong"),
				ShortName = Core.MarkupExtensions.LangExtension.GetString("PluginsInfoShort"),
				DefaultWidth = 400,
				DefaultHeight = 550
			});

			// Both Name and ShortName use the long string key, so the short label shows the same
			// text as the long one.
			MainVM.Current.RegisterPlugin(new PluginRegistration()
			{
				Creator = () => new ActivityCtrl(),
				Id = "Activity",
				Name = Core.MarkupExtensions.LangExtension.GetString("PluginsActivityLong"),
				ShortName = Core.MarkupExtensions.LangExtension.GetString("PluginsActivityLong"),
				DefaultWidth = 800,
				DefaultHeight = 550
			});

			// Gated on the Firewall feature: the predicate receives the license and tests its
			// supported features.
			MainVM.Current.RegisterPlugin(new PluginRegistration()
			{
				Creator = () => new FiltersCtrl(),
				Id = "Filters",
				Name = Core.MarkupExtensions.LangExtension.GetString("PluginsFilterListLong"),
				ShortName = Core.MarkupExtensions.LangExtension.GetString("PluginsFilterListShort"),
				DefaultWidth = 500,
				DefaultHeight = 550,
				CheckLicense = (lic) => lic.SupporetedFeatures.IsSupported(ProductFeatures.Firewall)
			});

			MainVM.Current.RegisterPlugin(new PluginRegistration()
			{
				Creator = () => new RuleListCtrl(),
				Id = "Rules",
				Name = Core.MarkupExtensions.LangExtension.GetString("PluginsRuleListLong"),
				ShortName = Core.MarkupExtensions.LangExtension.GetString("PluginsRuleListShort"),
				DefaultWidth = 550,
				DefaultHeight = 550
			});

			MainVM.Current.RegisterPlugin(new PluginRegistration()
			{
				Creator = () => new NetworksCtrl(),
				Id = "Networks",
				Name = Core.MarkupExtensions.LangExtension.GetString("PluginsNetworkListLong"),
				ShortName = Core.MarkupExtensions.LangExtension.GetString("PluginsNetworkListShort"),
				DefaultWidth = 550,
				DefaultHeight = 550
			});

			MainVM.Current.RegisterPlugin(new PluginRegistration()
			{
				Creator = () => new ApplicationsCtrl(),
				Id = "Applications",
				Name = Core.MarkupExtensions.LangExtension.GetString("PluginsApplicationListLong"),
				ShortName = Core.MarkupExtensions.LangExtension.GetString("PluginsApplicationListShort"),
				DefaultWidth = 600,
				DefaultHeight = 550
			});

			// Requires the Blocker feature; like Activity, its ShortName reuses the long string
			// key.
			MainVM.Current.RegisterPlugin(new PluginRegistration()
			{
				Creator = () => new BlockerCtrl(),
				Id = "Blocker",
				Name = Core.MarkupExtensions.LangExtension.GetString("PluginsBlockerLong"),
				ShortName = Core.MarkupExtensions.LangExtension.GetString("PluginsBlockerLong"),
				DefaultWidth = 600,
				DefaultHeight = 550,
				CheckLicense = (lic) => lic.SupporetedFeatures.IsSupported(ProductFeatures.Blocker),
			});

			// Has no license predicate; ShortName again reuses the long string key.
			MainVM.Current.RegisterPlugin(new PluginRegistration()
			{
				Creator = () => new PriCtrl(),
				Id = "Priorities",
				Name = Core.MarkupExtensions.LangExtension.GetString("PluginsPrioritiesLong"),
				ShortName = Core.MarkupExtensions.LangExtension.GetString("PluginsPrioritiesLong"),
				DefaultWidth = 600,
				DefaultHeight = 550
			});

			// The namespace-qualified type name is needed here because the class and its namespace
			// are both called CnnHistory. This entry requires the Statistics feature.
			MainVM.Current.RegisterPlugin(new PluginRegistration()
			{
				Creator = () => new CnnHistory.CnnHistory(),
				Id = "CnnHist",
				Name = Core.MarkupExtensions.LangExtension.GetString("PluginsCnnHistLong"),
				ShortName = Core.MarkupExtensions.LangExtension.GetString("PluginsCnnHistLong"),
				DefaultWidth = 950,
				DefaultHeight = 600,
				CheckLicense = (lic) => lic.SupporetedFeatures.IsSupported(ProductFeatures.Statistics)
			});

			// Unlike the history view above, this connection log is gated on the Blocker feature
			// rather than Statistics.
			MainVM.Current.RegisterPlugin(new PluginRegistration()
			{
				Creator = () => new CnnLog.CnnLog(),
				Id = "CnnLog",
				Name = Core.MarkupExtensions.LangExtension.GetString("PluginsCnnLogLong"),
				ShortName = Core.MarkupExtensions.LangExtension.GetString("PluginsCnnLogShort"),
				DefaultWidth = 950,
				DefaultHeight = 600,
				CheckLicense = (lic) => lic.SupporetedFeatures.IsSupported(ProductFeatures.Blocker)
			});

			// Registered under the id Stats2 and gated on the Statistics feature, like CnnHist.
			MainVM.Current.RegisterPlugin(new PluginRegistration()
			{
				Creator = () => new Stats2Control(),
				Id = "Stats2",
				Name = Core.MarkupExtensions.LangExtension.GetString("PluginsStatsListLong"),
				ShortName = Core.MarkupExtensions.LangExtension.GetString("PluginsStatsListShort"),
				DefaultWidth = 950,
				DefaultHeight = 600,
				CheckLicense = (lic) => lic.SupporetedFeatures.IsSupported(ProductFeatures.Statistics)
			});

			// Registered under the id Chart2, with a wide, short default size of 600 by 200 and no
			// license predicate.
			MainVM.Current.RegisterPlugin(new PluginRegistration()
			{
				Creator = () => new ChartControl(),
				Id = "Chart2",
				Name = Core.MarkupExtensions.LangExtension.GetString("PluginsChartLong"),
				ShortName = Core.MarkupExtensions.LangExtension.GetString("PluginsChartShort"),
				DefaultWidth = 600,
				DefaultHeight = 200,
			});
        }

		/// <summary>
		/// ParentId places each page under either the Service or the Client group. Service pages
		/// receive a client object, while Client pages are built with no arguments.
		/// </summary>
		private void RegisterOptionsPages()
		{
			// MainVM.Current.ActiveClient is read inside the lambda, so the page is given
			// whichever client is active when it is opened, not the one active at registration.
			MainVM.Current.RegisterOptionsPage(new Core.Options.OptionsPageRegistration()
				{
					Id = "ServiceGeneral",
					Name = Core.MarkupExtensions.LangExtension.GetString("OptionsPageGeneral"),
					ParentId = "Service",
					CreatePage = () => new OptionsServiceGeneral(MainVM.Current.ActiveClient)
				});

			// Like the Blocker plugin, this page requires the Blocker feature; the general service
			// page above has no license check.
			MainVM.Current.RegisterOptionsPage(new Core.Options.OptionsPageRegistration()
				{
					Id = "ServiceBlocker",
					Name = Core.MarkupExtensions.LangExtension.GetString("OptionsPageBlocker"),
					ParentId = "Service",
					CreatePage = () => new OptionsServiceFw(MainVM.Current.ActiveClient),
					CheckLicense = (lic) => lic.SupporetedFeatures.IsSupported(ProductFeatures.Blocker)
				});

			// The service statistics page requires the Statistics feature, matching the CnnHist
			// and Stats2 plugins.
			MainVM.Current.RegisterOptionsPage(new Core.Options.OptionsPageRegistration()
				{
					Id = "ServiceStats",
					Name = Core.MarkupExtensions.LangExtension.GetString("OptionsPageStats"),
					ParentId = "Service",
					CreatePage = () => new OptionsServiceStats(MainVM.Current.ActiveClient),
					CheckLicense = (lic) => lic.SupporetedFeatures.IsSupported(ProductFeatures.Statistics)
				});

			// Uses the same name key as ServiceGeneral; the two are told apart by id and parent
			// group.
			MainVM.Current.RegisterOptionsPage(new Core.Options.OptionsPageRegistration()
				{
					Id = "ClientGeneral",
					Name = Core.MarkupExtensions.LangExtension.GetString("OptionsPageGeneral"),
					ParentId = "Client",
					CreatePage = () => new OptionsClientGeneral()
				});

			MainVM.Current.RegisterOptionsPage(new Core.Options.OptionsPageRegistration()
				{
					Id = "ClientLangs",
					Name = Core.MarkupExtensions.LangExtension.GetString("OptionsPageLanguages"),
					ParentId = "Client",
					CreatePage = () => new OptionsClientLangs()
				});

			MainVM.Current.RegisterOptionsPage(new Core.Options.OptionsPageRegistration()
				{
					Id = "ClientTheme",
					Name = Core.MarkupExtensions.LangExtension.GetString("OptionsPageTheme"),
					ParentId = "Client",
					CreatePage = () => new OptionsClientTheme()
				});

			MainVM.Current.RegisterOptionsPage(new Core.Options.OptionsPageRegistration()
				{
					Id = "ClientActivity",
					Name = Core.MarkupExtensions.LangExtension.GetString("OptionsPageActivity"),
					ParentId = "Client",
					CreatePage = () => new Activity.OptionsClientActivity()
				});

			MainVM.Current.RegisterOptionsPage(new Core.Options.OptionsPageRegistration()
				{
					Id = "ClientTrayIcon",
					Name = Core.MarkupExtensions.LangExtension.GetString("OptionsPageTrayIcon"),
					ParentId = "Client",
					CreatePage = () => new OptionsClientTray()
				});

			MainVM.Current.RegisterOptionsPage(new Core.Options.OptionsPageRegistration()
				{
					Id = "ClientVersionChecker",
					Name = Core.MarkupExtensions.LangExtension.GetString("OptionsPageVersionChecker"),
					ParentId = "Client",
					CreatePage = () => new OptionsClientVersionChecker()
				});

            MainVM.Current.RegisterOptionsPage(new Core.Options.OptionsPageRegistration()
            {
                Id = "ClientCnnHistory",
                Name = Core.MarkupExtensions.LangExtension.GetString("OptionsPageCnnHistory"),
                ParentId = "Client",
                CreatePage = () => new OptionsClientCnnHistory()
            });

            MainVM.Current.RegisterOptionsPage(new Core.Options.OptionsPageRegistration()
			{
				Id = "ClientChart",
				Name = Core.MarkupExtensions.LangExtension.GetString("OptionsPageChart"),
				ParentId = "Client",
				CreatePage = () => new OptionsClientChart()
			});
        }

		/// <summary>
		/// Single commands take one target object and a fixed label, while Multi commands take a
		/// list and separate label callbacks for one item and for several. In the argument order
		/// used here, the action comes first, then an optional validator, then an optional license
		/// check; a null validator puts no condition on the target.
		/// </summary>
		private void RegisterContextCommands()
		{
			// The predicate offers Expand only on nodes that are currently collapsed, and the
			// command below offers Collapse only on expanded ones, so for any node exactly one of
			// the two is shown.
			MainVM.Current.RegisterContextCommand(new SingleContextCommand<Core.TreeListView.TreeListViewNode>("ExpandNode", ContextCommandGroup.GroupTreeView, Core.MarkupExtensions.LangExtension.GetString("CtxMenuExpand"), Core.MarkupExtensions.LangExtension.GetString("CtxMenuExpand"),
				/* action */(sender, obj) => obj.IsExpanded = true,
				/* predicate */ obj => obj.IsExpanded == false));

			MainVM.Current.RegisterContextCommand(new SingleContextCommand<Core.TreeListView.TreeListViewNode>("CollapseNode", ContextCommandGroup.GroupTreeView, Core.MarkupExtensions.LangExtension.GetString("CtxMenuCollapse"), Core.MarkupExtensions.LangExtension.GetString("CtxMenuCollapse"),
				/* action */(sender, obj) => obj.IsExpanded = false,
				/* predicate */ obj => obj.IsExpanded == true));

			// With a null predicate, this command is offered on every tree node, whatever its
			// state.
			MainVM.Current.RegisterContextCommand(new SingleContextCommand<Core.TreeListView.TreeListViewNode>("CollapseAllNodes", ContextCommandGroup.GroupTreeView, Core.MarkupExtensions.LangExtension.GetString("CtxMenuCollapseChildren"), Core.MarkupExtensions.LangExtension.GetString("CtxMenuCollapseChildren"),
				/* action */(sender, obj) => obj.CollapseAll(),
				/* predicate */ null));

			// The per-item label callbacks choose the singular text only when the item is an
			// NLCnnNodeVM. For example, a single connection node reads as "kill connection", while
			// an application node reads as the plural, since it can stand for several connections.
			MainVM.Current.RegisterContextCommand(new MultiContextCommand<Core.ViewModels.NLNodeVM>("KillCnns", ContextCommandGroup.GroupDelete,
				obj => obj is Core.ViewModels.NLCnnNodeVM ? Core.MarkupExtensions.LangExtension.GetString("CtxMenuKillConnection") : Core.MarkupExtensions.LangExtension.GetString("CtxMenuKillConnections"),
				obj => obj is Core.ViewModels.NLCnnNodeVM ? Core.MarkupExtensions.LangExtension.GetString("CtxMenuKillConnection") : Core.MarkupExtensions.LangExtension.GetString("CtxMenuKillConnections"),
				/* get description callbacks */
				() => Core.MarkupExtensions.LangExtension.GetString("CtxMenuKillConnections"),
				() => Core.MarkupExtensions.LangExtension.GetString("CtxMenuKillConnections"),
				/* action */ (sender, obj) => DefaultCommands.KillCnns(sender, obj),
				/* validator predicate */ null)
			);

			// Typed on object, so it applies to any target, with no validator or license check.
			MainVM.Current.RegisterContextCommand(new SingleContextCommand<object>("ShowInfo", ContextCommandGroup.GroupShow, Core.MarkupExtensions.LangExtension.GetString("CtxMenuShowInfo"), Core.MarkupExtensions.LangExtension.GetString("CtxMenuShowInfoDesc"),
				/* action */(sender, obj) => DefaultCommands.ShowInfoView(obj)));

			// Shown only when the license supports DataLimit; the validator slot is explicitly
			// null, so every QuotaRuleVM qualifies.
			MainVM.Current.RegisterContextCommand(new SingleContextCommand<Core.ViewModels.QuotaRuleVM>("ShowQuotaStatus", 
				ContextCommandGroup.GroupShow,
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuShowQuotaStatus"), 
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuShowQuotaStatus"),
				/* action */(sender, obj) => DefaultCommands.ShowQuotaStatus(obj),
				/* validator */ null,
				/* license */ (lic) => lic.SupporetedFeatures.IsSupported(ProductFeatures.DataLimit)));

			// Passes the rule's Filter, not the rule itself, so the info view opened is the
			// filter's.
			MainVM.Current.RegisterContextCommand(new SingleContextCommand<Core.ViewModels.RuleVM>("ShowFilterInfo",
				ContextCommandGroup.GroupShow, 
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuShowFilterInfo"), 
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuShowFilterInfoDesc"),
				/* action */(sender, obj) => DefaultCommands.ShowInfoView(obj.Filter),
				/* validator */ null,
				/* license */ (lic) => lic.SupporetedFeatures.IsSupported(ProductFeatures.Firewall)));

			// Takes any node that implements INodeWithFilter and requires the Statistics feature,
			// like the next command.
			MainVM.Current.RegisterContextCommand(new SingleContextCommand<Core.ViewModels.INodeWithFilter>("ShowTrafficStats", 
				ContextCommandGroup.GroupShow,
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuShowTrafficStats"), 
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuShowTrafficStatsDesc"),
				/* action */(sender, obj) => DefaultCommands.ShowStats(obj),
				/* validator */ null,
				/* license */ (lic) => lic.SupporetedFeatures.IsSupported(ProductFeatures.Statistics)));

			MainVM.Current.RegisterContextCommand(new SingleContextCommand<Core.ViewModels.INodeWithFilter>("ShowCnnHist",
				ContextCommandGroup.GroupShow, 
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuShowCnnHist"), 
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuShowCnnHistDesc"),
				/* action */(sender, obj) => DefaultCommands.ShowCnnHist(obj),
				/* validator */ null,
				/* license */ (lic) => lic.SupporetedFeatures.IsSupported(ProductFeatures.Statistics)));

			// Has no validator or license argument, so it is offered on every INodeWithFilter
			// target.
			MainVM.Current.RegisterContextCommand(new SingleContextCommand<Core.ViewModels.INodeWithFilter>("AddRule", 
				ContextCommandGroup.GroupModify, 
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuAddRule"), 
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuAddRuleDesc"),
				/* action */(sender, obj) => DefaultCommands.AddRule(sender, obj)));

			MainVM.Current.RegisterContextCommand(new SingleContextCommand<Core.ViewModels.RuleVM>("EditRule", 
				ContextCommandGroup.GroupModify,
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuEditRule"), 
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuEditRuleDesc"),
				/* action */(sender, obj) => DefaultCommands.Edit(sender, obj)));

			// Offered when at least one selected rule is disabled. For example, with three rules
			// selected, two enabled and one disabled, both this command and DisableRules below are
			// shown.
			MainVM.Current.RegisterContextCommand(new MultiContextCommand<Core.ViewModels.RuleVM>("EnableRules", ContextCommandGroup.GroupModify,
				obj => Core.MarkupExtensions.LangExtension.GetString("CtxMenuEnableRule"), 
				obj => Core.MarkupExtensions.LangExtension.GetString("CtxMenuEnableRule"), 
				() => Core.MarkupExtensions.LangExtension.GetString("CtxMenuEnableRules"), 
				() => Core.MarkupExtensions.LangExtension.GetString("CtxMenuEnableRules"),
				/* action */ (sender, list) => DefaultCommands.EnableRules(sender, list, true),
				/* validator predicate */ list => list.Any(x => !x.IsEnabled)));

			// The mirror of EnableRules: the same DefaultCommands.EnableRules method is called
			// with false, and the command is offered when at least one selected rule is enabled.
			MainVM.Current.RegisterContextCommand(new MultiContextCommand<Core.ViewModels.RuleVM>("DisableRules", ContextCommandGroup.GroupModify,
				obj => Core.MarkupExtensions.LangExtension.GetString("CtxMenuDisableRule"), 
				obj => Core.MarkupExtensions.LangExtension.GetString("CtxMenuDisableRule"), 
				() => Core.MarkupExtensions.LangExtension.GetString("CtxMenuDisableRules"), 
				() => Core.MarkupExtensions.LangExtension.GetString("CtxMenuDisableRules"),
				/* action */ (sender, list) => DefaultCommands.EnableRules(sender, list, false),
				/* validator predicate */ list => list.Any(x => x.IsEnabled)));

			// Offered only when at least one selected quota rule is enabled and the license
			// supports DataLimit.
			MainVM.Current.RegisterContextCommand(new MultiContextCommand<Core.ViewModels.QuotaRuleVM>("ResetQuotas", ContextCommandGroup.GroupModify,
				obj => Core.MarkupExtensions.LangExtension.GetString("CtxMenuResetQuotaRule"), 
				obj => Core.MarkupExtensions.LangExtension.GetString("CtxMenuResetQuotaRule"), 
				() => Core.MarkupExtensions.LangExtension.GetString("CtxMenuResetQuotaRules"), 
				() => Core.MarkupExtensions.LangExtension.GetString("CtxMenuResetQuotaRules"),
				/* action */ (sender, list) => DefaultCommands.ResetQuotas(sender, list, false),
				/* validator predicate */ list => list.Any(x => x.IsEnabled),
				/* license */ (lic) => lic.SupporetedFeatures.IsSupported(ProductFeatures.DataLimit)));

			// Uses the same enabled-rule validator and DataLimit license check as ResetQuotas, but
			// calls a different action.
			MainVM.Current.RegisterContextCommand(new MultiContextCommand<Core.ViewModels.QuotaRuleVM>("InitQuotas", ContextCommandGroup.GroupModify,
				obj => Core.MarkupExtensions.LangExtension.GetString("CtxMenuInitQuotaFromStats"), 
				obj => Core.MarkupExtensions.LangExtension.GetString("CtxMenuInitQuotaFromStats"), 
				() => Core.MarkupExtensions.LangExtension.GetString("CtxMenuInitQuotasFromStats"), 
				() => Core.MarkupExtensions.LangExtension.GetString("CtxMenuInitQuotasFromStats"),
				/* action */ (sender, list) => DefaultCommands.InitQuotas(sender, list, false),
				/* validator predicate */ list => list.Any(x => x.IsEnabled),
				/* license */ (lic) => lic.SupporetedFeatures.IsSupported(ProductFeatures.DataLimit)));

			// The validator flattens the rules of all of the node's filters and checks that any
			// exist. For example, a node whose two filters have no rules at all hides this
			// command.
			MainVM.Current.RegisterContextCommand(new SingleContextCommand<Core.ViewModels.INodeWithFilter>("DeleteRules", ContextCommandGroup.GroupModify,
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuDeleteRules"), 
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuDeleteRulesDesc"),
				/* action */(sender, obj) => DefaultCommands.DeleteAllRules(sender, obj),
				/* validator */ obj => obj.NodeFilters.SelectMany(x => x.Rules).Any()));

			// Shares the DeleteRules id with the single-node command above but targets a list of
			// RuleVM, deleting exactly the rules that are selected.
			MainVM.Current.RegisterContextCommand(new MultiContextCommand<Core.ViewModels.RuleVM>("DeleteRules", ContextCommandGroup.GroupModify,
                obj => Core.MarkupExtensions.LangExtension.GetString("CtxMenuDeleteRule"),
                obj => Core.MarkupExtensions.LangExtension.GetString("CtxMenuDeleteRule"),
                () => Core.MarkupExtensions.LangExtension.GetString("CtxMenuDeleteRules"),
                () => Core.MarkupExtensions.LangExtension.GetString("CtxMenuDeleteRules"),
				/* action */ (sender, list) => DefaultCommands.Delete(sender, list)));

			// Opens the hot-key editor for a single rule; like EditRule above, it has no validator
			// or license check.
			MainVM.Current.RegisterContextCommand(new SingleContextCommand<Core.ViewModels.RuleVM>("EditRuleHotKeys", ContextCommandGroup.GroupModify,
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuEditRuleHotKey"), 
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuEditRuleHotKey"),
				/* action */(sender, obj) => DefaultCommands.EditHotKey(sender, obj)));

			// Hidden for predefined filters and requires the Firewall feature; it calls the same
			// Edit action used by EditRule.
			MainVM.Current.RegisterContextCommand(new SingleContextCommand<Core.ViewModels.FilterVM>("EditFilter", ContextCommandGroup.GroupModify,
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuEditFilter"), 
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuEditFilterDesc"),
				/* action */(sender, obj) => DefaultCommands.Edit(sender, obj),
				/* validator */obj => !obj.IsPredefined,
				/* license */ (lic) => lic.SupporetedFeatures.IsSupported(ProductFeatures.Firewall)));

			// The validator checks that the list is non-empty and tests IsPredefined only on the
			// first selected filter. An empty selection hides the command.
			MainVM.Current.RegisterContextCommand(new MultiContextCommand<Core.ViewModels.FilterVM>("DeleteFilters", ContextCommandGroup.GroupModify,
				obj => Core.MarkupExtensions.LangExtension.GetString("CtxMenuDeleteFilter"), 
				obj => Core.MarkupExtensions.LangExtension.GetString("CtxMenuDeleteFilter"), 
				() => Core.MarkupExtensions.LangExtension.GetString("CtxMenuDeleteFilters"), 
				() => Core.MarkupExtensions.LangExtension.GetString("CtxMenuDeleteFilters"),
				/* action */ (sender, list) => DefaultCommands.Delete(sender, list),
				/* validator predicate */ list => list.Any() && !list.First().IsPredefined,
				/* license */ (lic) => lic.SupporetedFeatures.IsSupported(ProductFeatures.Firewall)));

			// Deletes the selected AppVM items through the same Delete action used for rules and
			// filters; it has no validator or license check.
			MainVM.Current.RegisterContextCommand(new MultiContextCommand<Core.ViewModels.AppVM>("DeleteApps", ContextCommandGroup.GroupModify,
				obj => Core.MarkupExtensions.LangExtension.GetString("CtxMenuDeleteApp"), 
				obj => Core.MarkupExtensions.LangExtension.GetString("CtxMenuDeleteApp"), 
				() => Core.MarkupExtensions.LangExtension.GetString("CtxMenuDeleteApps"), 
				() => Core.MarkupExtensions.LangExtension.GetString("CtxMenuDeleteApps"),
				/* action */ (sender, list) => DefaultCommands.Delete(sender, list)));

			// The validator returns true for any AppVM, so the command is offered on every
			// application item.
			MainVM.Current.RegisterContextCommand(new SingleContextCommand<Core.ViewModels.AppVM>("OpenAppFolder", ContextCommandGroup.GroupModify,
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuOpenFolder"), 
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuOpenFolderDesc"),
				/* action */(sender, obj) => DefaultCommands.OpenFolder(sender, obj),
				/* validator */obj => true));

			// Shares the OpenAppFolder id but targets NLAppNodeVM; it passes obj.App, so both
			// registrations reach OpenFolder with an application view model.
			MainVM.Current.RegisterContextCommand(new SingleContextCommand<Core.ViewModels.NLAppNodeVM>("OpenAppFolder", ContextCommandGroup.GroupModify,
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuOpenFolder"), 
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuOpenFolderDesc"),
				/* action */(sender, obj) => DefaultCommands.OpenFolder(sender, obj.App),
				/* validator */obj => true));

			// Uses the same OpenFolder action and labels as the application commands, here for a
			// StorePackageFilterVM, and its validator also accepts every target.
			MainVM.Current.RegisterContextCommand(new SingleContextCommand<Core.ViewModels.StorePackageFilterVM>("OpenPkgFolder", ContextCommandGroup.GroupModify,
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuOpenFolder"), 
				Core.MarkupExtensions.LangExtension.GetString("CtxMenuOpenFolderDesc"),
				/* action */(sender, obj) => DefaultCommands.OpenFolder(sender, obj),
				/* validator */obj => true));
		}
    }
}
