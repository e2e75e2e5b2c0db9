/*
 * User-scoped client settings kept through ApplicationSettingsBase, each with the default given in
 * its attribute, and read and saved through the synchronized Default instance; RunOnStartup
 * instead lives in the registry.
 */
using Microsoft.Win32;
using System.Configuration;
using System.Diagnostics;

namespace NLClientApp.Core.Settings
{
	public sealed class GeneralSettings : ApplicationSettingsBase
	{
		const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";

		public static GeneralSettings Default { get; } = (GeneralSettings)Synchronized(new GeneralSettings());

		[UserScopedSetting]
		public string LangId { get => (string)this["LangId"]; set => this["LangId"] = value; }

		[UserScopedSetting, DefaultSettingValue("True")]
		public bool ExpandApps { get => (bool)this["ExpandApps"]; set => this["ExpandApps"] = value; }

		[UserScopedSetting, DefaultSettingValue("100")]
		public int CnnHistoryLength { get => (int)this["CnnHistoryLength"]; set => this["CnnHistoryLength"] = value; }

		[UserScopedSetting, DefaultSettingValue("60")]
		public int ChartSeconds { get => (int)this["ChartSeconds"]; set => this["ChartSeconds"] = value; }

		// Not a stored setting: the value NetLimiter of the current user's Run key
		public bool RunOnStartup
		{
			get
			{
				using (var key = Registry.CurrentUser.OpenSubKey(RunKey))
				{
					// A missing key or a missing value both read as false.
					return key?.GetValue("NetLimiter") != null;
				}
			}
			set
			{
				using (var key = Registry.CurrentUser.CreateSubKey(RunKey))
				{
					if (value)
					{
						// Stores the quoted path of the running executable followed by /minimized.
						key.SetValue("NetLimiter", $"\"{Process.GetCurrentProcess().MainModule.FileName}\" /minimized");
					}
					else
					{
						// The false argument keeps a missing value from throwing.
						key.DeleteValue("NetLimiter", false);
					}
				}
			}
		}
	}
}
