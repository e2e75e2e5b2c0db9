/*
 * Pairs a checkbox's IsChecked property with the StatsEnabled property of the given NLClient,
 * under the OptionsStatsEnabled key.
 */
using NetLimiter.Service;
using NLClientApp.Core.Options;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace NLClientApp.Stats
{
	public class OptionsServiceStats : OptionsPage
	{
		public OptionsServiceStats(NLClient client) => Add("OptionsStatsEnabled", new CheckBox(), ToggleButton.IsCheckedProperty, client, nameof(NLClient.StatsEnabled));
	}
}
