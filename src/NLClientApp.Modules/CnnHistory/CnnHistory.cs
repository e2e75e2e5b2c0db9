/*
 * List view of MainVM.CnnHistoryNodes, the recent ended connections.
 */
using NLClientApp.Core;
using NLClientApp.Core.ViewModels;

namespace NLClientApp.CnnHistory
{
	public class CnnHistory : ListCtrl
	{
		public CnnHistory() : base(nameof(MainVM.CnnHistoryNodes))
		{
		}
	}
}
