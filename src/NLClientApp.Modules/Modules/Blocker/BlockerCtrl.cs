/*
 * List view of MainVM.BlockRules, with multi-select and a context menu.
 */
using NLClientApp.Core;
using NLClientApp.Core.ViewModels;

namespace NLClientApp.Modules.Blocker
{
	public class BlockerCtrl : ListCtrl
	{
		public BlockerCtrl() : base(nameof(MainVM.BlockRules))
		{
		}
	}
}
