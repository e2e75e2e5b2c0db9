/*
 * Wrapped text of MainVM.InfoObject, shown through that object's ToString.
 */
using NLClientApp.Core.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace NLClientApp.Info
{
	public class InfoCtrl : TextBlock
	{
		public InfoCtrl()
		{
			Margin = new Thickness(10);
			TextWrapping = TextWrapping.Wrap;
			SetBinding(TextProperty, nameof(MainVM.InfoObject));
		}
	}
}
