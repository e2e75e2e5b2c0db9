// Stand-in for Locktime's theme manager: the accents as the application's brushes Accent1..Accent3.
using System.Windows;
using System.Windows.Media;

namespace Locktime.Wpf.Theming
{
	public class ThemeManager
	{
		public static ThemeManager Instance { get; } = new ThemeManager();

		public void SetAccent(string accent1, string accent2, string accent3)
		{
			var accents = new[] { accent1, accent2, accent3 };
			for (int i = 0; i < accents.Length; i++)
			{
				try
				{
					Application.Current.Resources["Accent" + (i + 1)] = new SolidColorBrush((Color)ColorConverter.ConvertFromString(accents[i]));
				}
				catch (System.FormatException)
				{
				}
			}
		}
	}
}
