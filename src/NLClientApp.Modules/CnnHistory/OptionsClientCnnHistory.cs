/*
 * Options page with a text box for CnnHistoryLength, the cap on how many ended connections are
 * shown, default 100.
 */
using NLClientApp.Core.Options;
using NLClientApp.Core.Settings;
using System.Windows.Controls;

namespace NLClientApp.CnnHistory
{
	public class OptionsClientCnnHistory : OptionsPage
	{
		public OptionsClientCnnHistory() => Add("OptionsCnnHistoryLength", new TextBox(), TextBox.TextProperty, GeneralSettings.Default, nameof(GeneralSettings.CnnHistoryLength));
	}
}
