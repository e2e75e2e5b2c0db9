/*
 * Common tree-node base of the app and connection nodes.
 */
using NLClientApp.Core.TreeListView;

namespace NLClientApp.Core.ViewModels
{
	public abstract class NLNodeVM : TreeListViewNode
	{
	}
}
