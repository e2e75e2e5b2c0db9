/*
 * Options page with a check box bound straight to the given client's BlockerEnabled, not to a
 * stored setting.
 */
using NetLimiter.Service;
using NLClientApp.Core.Options;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace NLClientApp.Modules.Blocker
{
	public class OptionsServiceFw : OptionsPage
	{
		public OptionsServiceFw(NLClient client) => Add("OptionsBlockerEnabled", new CheckBox(), ToggleButton.IsCheckedProperty, client, nameof(NLClient.BlockerEnabled));
	}
}
