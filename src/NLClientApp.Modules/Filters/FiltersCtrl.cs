/*
 * List view of MainVM.Filters, with multi-select and a context menu.
 */
using NLClientApp.Core;
using NLClientApp.Core.ViewModels;

namespace NLClientApp.Filters
{
	public class FiltersCtrl : ListCtrl
	{
		public FiltersCtrl() : base(nameof(MainVM.Filters))
		{
		}
	}
}
