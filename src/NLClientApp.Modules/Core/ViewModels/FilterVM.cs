/*
 * Wraps a service filter together with the rule view models that MainVM.Refresh attaches to it.
 */
using NetLimiter.Service;
using System;
using System.Collections.Generic;

namespace NLClientApp.Core.ViewModels
{
	public class FilterVM
	{
		public FilterVM(Filter filter) => Filter = filter;

		public Filter Filter { get; }

		public bool IsPredefined => Filter.IsPredefined;

		public List<RuleVM> Rules { get; } = new List<RuleVM>();

		/// <summary>
		/// Exact path match that ignores case; StorePackageFilterVM overrides it with a folder
		/// test.
		/// </summary>
		public virtual bool Matches(AppVM app) => string.Equals(Filter.Path, app.Path, StringComparison.OrdinalIgnoreCase);

		public override string ToString()
		{
			return $"{Filter.Name} ({Filter.Path})";
		}
	}
}
