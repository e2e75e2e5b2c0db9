/*
 * Describes a plugin view: how to create it, its names, its default window size and its license
 * check.
 */
using NetLimiter.Service;
using System;

namespace NLClientApp.Core
{
	public class PluginRegistration
	{
		public Func<object> Creator { get; set; }
		public string Id { get; set; }
		public string Name { get; set; }
		public string ShortName { get; set; }
		public double DefaultWidth { get; set; }
		public double DefaultHeight { get; set; }
		public Func<NLLicense, bool> CheckLicense { get; set; }
	}
}
