/*
 * Version of the assembly that holds this code.
 */
using System;

namespace NLClientApp.Core
{
	public static class AppData
	{
		public static Version NLVersion => typeof(AppData).Assembly.GetName().Version;
	}
}
