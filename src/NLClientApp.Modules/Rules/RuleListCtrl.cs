/*
 * A list control that hands its base the MainVM.Rules property name.
 */
using NLClientApp.Core;
using NLClientApp.Core.ViewModels;

namespace NLClientApp.Rules
{
	public class RuleListCtrl : ListCtrl
	{
		public RuleListCtrl() : base(nameof(MainVM.Rules))
		{
		}
	}
}
