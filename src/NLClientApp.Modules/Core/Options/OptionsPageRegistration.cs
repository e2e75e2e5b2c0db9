/*
 * Describes an options page: its id, name, tree parent, page factory and license check.
 */
using NetLimiter.Service;
using System;

namespace NLClientApp.Core.Options
{
	public class OptionsPageRegistration
	{
		public string Id { get; set; }
		public string Name { get; set; }
		public string ParentId { get; set; }
		public Func<object> CreatePage { get; set; }
		public Func<NLLicense, bool> CheckLicense { get; set; }
	}
}
