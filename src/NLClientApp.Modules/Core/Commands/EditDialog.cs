/*
 * Shows a small modal text prompt, owned by the main window, and returns what the user typed.
 */
using NLClientApp.Core.MarkupExtensions;
using System.Windows;
using System.Windows.Controls;

namespace NLClientApp.Core.Commands
{
	public static class EditDialog
	{
		// The text that the user entered, or null on Cancel
		public static string Ask(string label, string text)
		{
			var textBox = new TextBox { Text = text };
			var ok = new Button { Content = LangExtension.GetString("Ok"), IsDefault = true };
			var panel = new StackPanel { Margin = new Thickness(10) };
			panel.Children.Add(new Label { Content = label });
			panel.Children.Add(textBox);
			panel.Children.Add(ok);
			panel.Children.Add(new Button { Content = LangExtension.GetString("Cancel"), IsCancel = true });

			var dialog = new Window { Title = label, Content = panel, SizeToContent = SizeToContent.WidthAndHeight, MinWidth = 300, Owner = Application.Current.MainWindow };
			// OK sets DialogResult to true, which closes the modal window; Cancel, Escape or
			// closing the window give a result other than true, so Ask returns null.
			ok.Click += (s, e) => dialog.DialogResult = true;
			textBox.Focus();
			return dialog.ShowDialog() == true ? textBox.Text : null;
		}
	}
}
