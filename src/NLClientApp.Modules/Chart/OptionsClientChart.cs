/*
 * Options page with a text box bound to the ChartSeconds setting, whose default is 60.
 */
using NLClientApp.Core.Options;
using NLClientApp.Core.Settings;
using System.Windows.Controls;

namespace NLClientApp.Chart
{
	public class OptionsClientChart : OptionsPage
	{
		public OptionsClientChart() => Add("OptionsChartSeconds", new TextBox(), TextBox.TextProperty, GeneralSettings.Default, nameof(GeneralSettings.ChartSeconds));
	}
}
