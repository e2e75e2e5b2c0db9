/*
 * Shows the version as a TextBlock paired with AppData.NLVersion through the path ".".
 */
using NLClientApp.Core;
using NLClientApp.Core.Options;
using System.Windows.Controls;

namespace NLClientApp.Modules
{
	public class OptionsClientVersionChecker : OptionsPage
	{
		public OptionsClientVersionChecker() => Add("OptionsVersion", new TextBlock(), TextBlock.TextProperty, AppData.NLVersion, ".");
	}
}
