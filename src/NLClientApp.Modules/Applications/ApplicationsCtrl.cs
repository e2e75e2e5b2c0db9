/*
 * List view of MainVM.Apps, with multi-select and a context menu.
 */
using NLClientApp.Core;
using NLClientApp.Core.ViewModels;

namespace NLClientApp.Applications
{
	public class ApplicationsCtrl : ListCtrl
	{
		public ApplicationsCtrl() : base(nameof(MainVM.Apps))
		{
		}
	}
}
