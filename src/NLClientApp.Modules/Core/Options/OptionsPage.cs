/*
 * Base of the options pages: each Add stacks a translated label above a control bound to a
 * property of the given source.
 */
using NLClientApp.Core.MarkupExtensions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace NLClientApp.Core.Options
{
	public class OptionsPage : StackPanel
	{
		protected void Add(string labelId, FrameworkElement control, DependencyProperty property, object source, string path)
		{
			Children.Add(new Label { Content = LangExtension.GetString(labelId) });
			// The binding's source is the given object, not the data context, so pages bind
			// straight to settings or a client.
			control.SetBinding(property, new Binding(path) { Source = source });
			Children.Add(control);
		}
	}
}
