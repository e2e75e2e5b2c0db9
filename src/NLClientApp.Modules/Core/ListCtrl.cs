using NLClientApp.Core.Commands;
using System.Linq;
using System.Windows.Controls;

namespace NLClientApp.Core
{
	// The base of the list views: the list of MainVM at itemsPath, with the context menu
	public class ListCtrl : ListBox
	{
		public ListCtrl(string itemsPath)
		{
			SelectionMode = SelectionMode.Extended;
			SetBinding(ItemsSourceProperty, itemsPath);
			ContextMenuFiller.Attach(this, () => SelectedItems.Cast<object>().ToList());
		}
	}
}
