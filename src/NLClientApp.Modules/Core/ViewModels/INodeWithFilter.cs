/*
 * Nodes whose filters commands such as AddRule and ShowStats work on.
 */
using System.Collections.Generic;

namespace NLClientApp.Core.ViewModels
{
	public interface INodeWithFilter
	{
		IEnumerable<FilterVM> NodeFilters { get; }
	}
}
