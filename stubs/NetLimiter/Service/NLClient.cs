// Stand-in for the NetLimiter service and its driver: its state in memory, each call working on these
// lists. With no driver, it reports only what was put into it.
using System.Collections.Generic;

namespace NetLimiter.Service
{
	public class NLClient
	{
		public string HostName { get; private set; }
		public bool IsConnected { get; private set; }
		public NLLicense License { get; } = new NLLicense();
		public List<AppInfo> Apps { get; } = new List<AppInfo>();
		public List<ConnectionInfo> Connections { get; } = new List<ConnectionInfo>();
		public List<ConnectionInfo> EndedConnections { get; } = new List<ConnectionInfo>();
		public List<Filter> Filters { get; } = new List<Filter>();
		public List<Rule> Rules { get; } = new List<Rule>();
		public bool BlockerEnabled { get; set; }
		public bool StatsEnabled { get; set; }

		public void Connect(string hostName)
		{
			HostName = hostName;
			IsConnected = true;
		}

		public void KillConnection(ConnectionInfo cnn)
		{
			if (Connections.Remove(cnn))
			{
				EndedConnections.Add(cnn);
			}
		}

		public void RemoveApp(AppInfo app) => Apps.Remove(app);

		public void AddFilter(Filter filter) => Filters.Add(filter);

		public void UpdateFilter(Filter filter) => Filters[Filters.FindIndex(x => x.Id == filter.Id)] = filter;

		public void RemoveFilter(Filter filter)
		{
			Filters.Remove(filter);
			Rules.RemoveAll(x => x.FilterId == filter.Id);
		}

		public void AddRule(Rule rule) => Rules.Add(rule);

		public void UpdateRule(Rule rule) => Rules[Rules.FindIndex(x => x.Id == rule.Id)] = rule;

		public void RemoveRule(Rule rule) => Rules.Remove(rule);
	}
}
