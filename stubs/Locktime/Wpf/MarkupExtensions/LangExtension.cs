// Stand-in for Locktime's language hook: the function that its controls ask for their texts.
using System;

namespace Locktime.Wpf.MarkupExtensions
{
	public static class LangExtension
	{
		public static Func<string, string> GetString { get; set; }
	}
}
