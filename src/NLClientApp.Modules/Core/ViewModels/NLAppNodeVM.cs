/*
 * Tree node for one app, holding the matching filters, copied once into a list, and one child node
 * per given connection.
 */
using NetLimiter.Service;
using System.Collections.Generic;
using System.Linq;

namespace NLClientApp.Core.ViewModels
{
	public class NLAppNodeVM : NLNodeVM, INodeWithFilter
	{
		public NLAppNodeVM(AppVM app, IEnumerable<FilterVM> filters, IEnumerable<ConnectionInfo> cnns)
		{
			App = app;
			NodeFilters = filters.ToList();
			Children.AddRange(cnns.Select(x => new NLCnnNodeVM(x)));
		}

		public AppVM App { get; }

		public IEnumerable<FilterVM> NodeFilters { get; }

		public override string ToString()
		{
			return $"{App.Name} ({Children.Count})";
		}
	}
}
