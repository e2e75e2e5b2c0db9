/*
 * Connects to the local service once the window has loaded, shows one button per licensed plugin
 * plus an Options button, and binds each rule's hotkey to switching that rule on or off. Plugin
 * views open in owned windows, at most one per plugin id, with MainVM.Current as data context so
 * their bindings resolve against it. Buttons and key bindings are rebuilt on every MainVM
 * PropertyChanged, which each Refresh and ShowPlugin raise.
 */
using Locktime.Wpf.Controls;
using NLClientApp.Core.Commands;
using NLClientApp.Core.MarkupExtensions;
using NLClientApp.Core.Options;
using NLClientApp.Core.Settings;
using NLClientApp.Core.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NLClientApp.MainWindow
{
	public partial class MainWindow
	{
		/// <summary>
		/// Open plugin windows by id; an entry is removed when its window closes, so the next
		/// ShowPlugin builds a fresh view.
		/// </summary>
		readonly Dictionary<string, Window> pluginWindows = new Dictionary<string, Window>();

		public MainWindow()
		{
			Current = this;
			InitializeComponent();

			MainVM.Current.PropertyChanged += (s, e) => UpdateButtonsAndHotKeys();
			MainVM.Current.PluginShowing += ShowPlugin;
			Loaded += (s, e) =>
			{
				try
				{
					// After three failed attempts the exception is shown in its own window.
					MainVM.Current.ConnectLocally(3, true);
				}
				catch (Exception ex)
				{
					OpenExceptionWindow(ex);
				}
				// Runs whether or not the connection succeeded, so the buttons appear even after a
				// failure.
				UpdateButtonsAndHotKeys();
			};
		}

		public static MainWindow Current { get; private set; }

		void UpdateButtonsAndHotKeys()
		{
			// Rebuilt from scratch each time, since the licensed plugins can change with the
			// active client.
			PluginButtons.Children.Clear();
			foreach (var plugin in MainVM.Current.Plugins)
			{
				PluginButtons.Children.Add(new Button { Content = plugin.ShortName, ToolTip = plugin.Name, Command = new RelayCommand(_ => ShowPlugin(plugin.Id)) });
			}
			PluginButtons.Children.Add(new Button { Content = LangExtension.GetString("Options"), Command = new RelayCommand(_ => ShowOptions()) });

			// All key bindings are dropped and made again from the current Rules, whose objects
			// each Refresh replaces.
			InputBindings.Clear();
			foreach (var rule in MainVM.Current.Rules.Where(x => !string.IsNullOrEmpty(x.Rule.HotKey)))
			{
				var gesture = (KeyGesture)new KeyGestureConverter().ConvertFromInvariantString(rule.Rule.HotKey);
				// Each press flips the rule from its state at that moment, and the Refresh in
				// EnableRules then rebuilds these bindings.
				InputBindings.Add(new KeyBinding(new RelayCommand(_ => DefaultCommands.EnableRules(this, new[] { rule }, !rule.IsEnabled)), gesture));
			}
		}

		public void ShowPlugin(string id)
		{
			// Unknown or unlicensed ids do nothing, since only licensed plugins are searched.
			var plugin = MainVM.Current.Plugins.FirstOrDefault(x => x.Id == id);
			if (plugin == null)
			{
				return;
			}

			if (!pluginWindows.TryGetValue(id, out Window window))
			{
				window = new WindowEx { Title = plugin.Name, Width = plugin.DefaultWidth, Height = plugin.DefaultHeight, Content = plugin.Creator(), DataContext = MainVM.Current, Owner = this };
				window.Closed += (s, e) => pluginWindows.Remove(id);
				pluginWindows[id] = window;
			}
			// An existing window is shown again and brought to the front instead of opening a
			// second one.
			window.Show();
			window.Activate();
		}

		void ShowOptions()
		{
			var pages = new TreeView { MinWidth = 150 };
			var page = new ContentControl { Margin = new Thickness(10) };
			foreach (var group in MainVM.Current.OptionsPages.GroupBy(x => x.ParentId))
			{
				// The group header is the string for "Options" plus the ParentId, e.g. ParentId
				// "Client" looks up "OptionsClient".
				var groupItem = new TreeViewItem { Header = LangExtension.GetString("Options" + group.Key), IsExpanded = true };
				foreach (var registration in group)
				{
					groupItem.Items.Add(new TreeViewItem { Header = registration.Name, Tag = registration });
				}
				pages.Items.Add(groupItem);
			}
			// Each selection builds a new page; group items carry no Tag, so selecting one shows
			// nothing.
			pages.SelectedItemChanged += (s, e) => page.Content = ((e.NewValue as TreeViewItem)?.Tag as OptionsPageRegistration)?.CreatePage();

			var panel = new DockPanel();
			panel.Children.Add(pages);
			panel.Children.Add(page);
			var window = new WindowEx { Title = LangExtension.GetString("Options"), Content = panel, Width = 600, Height = 400, Owner = this };
			// Settings are saved when the dialog closes, so values changed on the pages are kept.
			window.Closed += (s, e) => NLSettings.Default.Save();
			window.ShowDialog();
		}

		public void OpenExceptionWindow(Exception ex)
		{
			// The text holds the full exception, stack trace included, in a read-only scrollable
			// box.
			var text = new TextBox { Text = ex.ToString(), IsReadOnly = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
			new WindowEx { Title = ex.GetType().Name, Content = text, Width = 600, Height = 400 }.ShowDialog();
		}

		public void TrayShow()
		{
			Show();
			WindowState = WindowState.Normal;
			Activate();
		}

		protected override void OnStateChanged(EventArgs e)
		{
			base.OnStateChanged(e);
			// Minimizing hides the window only with MinimizeToTray on; TrayShow brings it back.
			if (WindowState == WindowState.Minimized && MainWindowSettings.Default.MinimizeToTray)
			{
				Hide();
			}
		}
	}
}
