/*
 * List view of all active and ended connections.
 */
using NLClientApp.Core;
using NLClientApp.Core.ViewModels;

namespace NLClientApp.CnnLog
{
	public class CnnLog : ListCtrl
	{
		public CnnLog() : base(nameof(MainVM.CnnLogNodes))
		{
		}
	}
}
