// Stand-in for Locktime's window: a custom title bar (WindowChrome, caption buttons kept) when the default is on.
using System.Windows;
using System.Windows.Shell;

namespace Locktime.Wpf.Controls
{
	public class WindowEx : Window
	{
		static bool customTitleBarEnabled;

		public WindowEx()
		{
			if (customTitleBarEnabled)
			{
				WindowChrome.SetWindowChrome(this, new WindowChrome { CaptionHeight = 30, GlassFrameThickness = new Thickness(0, 30, 0, 0) });
				BorderThickness = new Thickness(0, 30, 0, 0);
			}
		}

		public static void SetCustomTitleBarEnabledDefaultValue(bool enabled) => customTitleBarEnabled = enabled;
	}
}
