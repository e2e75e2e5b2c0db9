/*
 * Passes Add a checkbox whose IsChecked property is paired with the main window's MinimizeToTray
 * setting, under the OptionsMinimizeToTray key.
 */
using NLClientApp.MainWindow;
using NLClientApp.Core.Options;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace NLClientApp.Modules
{
	public class OptionsClientTray : OptionsPage
	{
		public OptionsClientTray() => Add("OptionsMinimizeToTray", new CheckBox(), ToggleButton.IsCheckedProperty, MainWindowSettings.Default, nameof(MainWindowSettings.MinimizeToTray));
	}
}
