/*
 * Rule view model for quota rules, whose text adds the used bytes against the Value.
 */
using NetLimiter.Service;

namespace NLClientApp.Core.ViewModels
{
	public class QuotaRuleVM : RuleVM
	{
		public QuotaRuleVM(Rule rule, FilterVM filter) : base(rule, filter)
		{
		}

		public override string ToString()
		{
			return $"{base.ToString()}, used {Rule.Used} of {Rule.Value} B";
		}
	}
}
