/*
 * Offers a language choice: a combo box listing "en" plus the folder name of each subfolder beside
 * this assembly that holds NLClientApp.Modules.resources.dll, paired with the LangId setting.
 */
using NLClientApp.Core.Options;
using NLClientApp.Core.Settings;
using System.IO;
using System.Linq;
using System.Windows.Controls;

namespace NLClientApp.Modules
{
	public class OptionsClientLangs : OptionsPage
	{
		public OptionsClientLangs()
		{
			// English, and each language that has a satellite assembly
			var folder = Path.GetDirectoryName(GetType().Assembly.Location);
			var langs = Directory.GetDirectories(folder).Where(x => File.Exists(Path.Combine(x, "NLClientApp.Modules.resources.dll"))).Select(Path.GetFileName);
			Add("OptionsLanguage", new ComboBox { ItemsSource = new[] { "en" }.Concat(langs).ToList() }, ComboBox.SelectedItemProperty, GeneralSettings.Default, nameof(GeneralSettings.LangId));
		}
	}
}
