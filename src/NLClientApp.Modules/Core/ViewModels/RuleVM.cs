/*
 * Pairs a service rule with its FilterVM; the text shows filter name, rule type, value and on or
 * off.
 */
using NetLimiter.Service;

namespace NLClientApp.Core.ViewModels
{
	public class RuleVM
	{
		public RuleVM(Rule rule, FilterVM filter)
		{
			Rule = rule;
			Filter = filter;
		}

		public Rule Rule { get; }

		public FilterVM Filter { get; }

		public bool IsEnabled => Rule.IsEnabled;

		public override string ToString()
		{
			return $"{Filter.Filter.Name}: {Rule.Type} {Rule.Value}, {(IsEnabled ? "on" : "off")}";
		}
	}
}
