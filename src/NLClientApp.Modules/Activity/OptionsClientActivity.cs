/*
 * Options page with one check box bound to the ExpandApps setting, which decides whether new app
 * nodes start expanded.
 */
using NLClientApp.Core.Settings;
using NLClientApp.Core.Options;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace NLClientApp.Activity
{
	public class OptionsClientActivity : OptionsPage
	{
		public OptionsClientActivity() => Add("OptionsExpandApps", new CheckBox(), ToggleButton.IsCheckedProperty, GeneralSettings.Default, nameof(GeneralSettings.ExpandApps));
	}
}
