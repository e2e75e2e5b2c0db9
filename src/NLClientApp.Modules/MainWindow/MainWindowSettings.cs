/*
 * User-scoped settings of the main window, saved together with the general settings by
 * NLSettings.Save; both flags default to false.
 */
using System.Configuration;

namespace NLClientApp.MainWindow
{
	public sealed class MainWindowSettings : ApplicationSettingsBase
	{
		public static MainWindowSettings Default { get; } = (MainWindowSettings)Synchronized(new MainWindowSettings());

		[UserScopedSetting]
		public string Accent1 { get => (string)this["Accent1"]; set => this["Accent1"] = value; }

		[UserScopedSetting]
		public string Accent2 { get => (string)this["Accent2"]; set => this["Accent2"] = value; }

		[UserScopedSetting]
		public string Accent3 { get => (string)this["Accent3"]; set => this["Accent3"] = value; }

		[UserScopedSetting, DefaultSettingValue("False")]
		public bool CustomTitleBarEnabled { get => (bool)this["CustomTitleBarEnabled"]; set => this["CustomTitleBarEnabled"] = value; }

		/// <summary>
		/// Read by MainWindow.OnStateChanged to hide the window when it is minimized.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("False")]
		public bool MinimizeToTray { get => (bool)this["MinimizeToTray"]; set => this["MinimizeToTray"] = value; }
	}
}
