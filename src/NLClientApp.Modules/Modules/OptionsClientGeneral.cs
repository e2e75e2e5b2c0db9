/*
 * Passes Add a checkbox's IsChecked property and the RunOnStartup general setting, under the
 * OptionsRunOnStartup key.
 */
using NLClientApp.Core.Settings;
using NLClientApp.Core.Options;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace NLClientApp.Modules
{
	public class OptionsClientGeneral : OptionsPage
	{
		public OptionsClientGeneral() => Add("OptionsRunOnStartup", new CheckBox(), ToggleButton.IsCheckedProperty, GeneralSettings.Default, nameof(GeneralSettings.RunOnStartup));
	}
}
