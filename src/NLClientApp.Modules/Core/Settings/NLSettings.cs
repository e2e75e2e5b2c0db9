/*
 * Saves the general and main-window settings together in one call.
 */
using NLClientApp.MainWindow;

namespace NLClientApp.Core.Settings
{
	public class NLSettings
	{
		public static NLSettings Default { get; } = new NLSettings();

		public void Save()
		{
			GeneralSettings.Default.Save();
			MainWindowSettings.Default.Save();
		}
	}
}
