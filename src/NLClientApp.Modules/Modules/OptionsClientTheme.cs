/*
 * Builds the theme page: three text boxes are paired with the Accent1 to Accent3 strings of the
 * main window settings, and a checkbox with the custom title bar flag, each through Add.
 */
using NLClientApp.MainWindow;
using NLClientApp.Core.Options;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace NLClientApp.Modules
{
	public class OptionsClientTheme : OptionsPage
	{
		public OptionsClientTheme()
		{
			Add("OptionsAccent1", new TextBox(), TextBox.TextProperty, MainWindowSettings.Default, nameof(MainWindowSettings.Accent1));
			Add("OptionsAccent2", new TextBox(), TextBox.TextProperty, MainWindowSettings.Default, nameof(MainWindowSettings.Accent2));
			Add("OptionsAccent3", new TextBox(), TextBox.TextProperty, MainWindowSettings.Default, nameof(MainWindowSettings.Accent3));
			Add("OptionsCustomTitleBar", new CheckBox(), ToggleButton.IsCheckedProperty, MainWindowSettings.Default, nameof(MainWindowSettings.CustomTitleBarEnabled));
		}
	}
}
