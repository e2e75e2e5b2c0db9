/*
 * A list control that hands its base the MainVM.PriorityRules property name.
 */
using NLClientApp.Core;
using NLClientApp.Core.ViewModels;

namespace NLClientApp.Priorities
{
	public class PriCtrl : ListCtrl
	{
		public PriCtrl() : base(nameof(MainVM.PriorityRules))
		{
		}
	}
}
