/*
 * Gives the activity view a context menu for its one selected item, if any.
 */
using NLClientApp.Core.Commands;

namespace NLClientApp.Activity
{
	public partial class ActivityCtrl
	{
		public ActivityCtrl()
		{
			InitializeComponent();
			ContextMenuFiller.Attach(this, () => SelectedItem == null ? new object[0] : new[] { SelectedItem });
		}
	}
}
