using Microsoft.Win32;
using NLClientApp.Core.MarkupExtensions;
using NLClientApp.Core.Settings;
using System.Reflection;
using Xunit;

namespace NLClientApp.Tests
{
	public class SettingsTests
	{
		[Fact]
		public void RunOnStartupWritesAndRemovesTheRunValue()
		{
			const string runKey = @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Run";
			GeneralSettings.Default.RunOnStartup = true;
			Assert.EndsWith("\" /minimized", (string)Registry.GetValue(runKey, "NetLimiter", null));
			Assert.True(GeneralSettings.Default.RunOnStartup);

			GeneralSettings.Default.RunOnStartup = false;
			Assert.Null(Registry.GetValue(runKey, "NetLimiter", null));
			Assert.False(GeneralSettings.Default.RunOnStartup);
		}

		[Fact]
		public void GetStringGivesTheEnglishTextOrTheIdInDebugMode()
		{
			Assert.Equal("Kill connections", LangExtension.GetString("CtxMenuKillConnections"));
			LangExtension.DebugMode = true;
			Assert.Equal("CtxMenuKillConnections", LangExtension.GetString("CtxMenuKillConnections"));
			LangExtension.DebugMode = false;
		}

		[Fact]
		public void AnUnknownLangIdDoesNotStopTheStart()
		{
			GeneralSettings.Default.LangId = "no-such-lang";
			Assembly.Load("NLClientApp").GetType("NLClientApp.EntryPoint").GetMethod("InitLangs", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
			GeneralSettings.Default.LangId = null;
		}
	}
}
