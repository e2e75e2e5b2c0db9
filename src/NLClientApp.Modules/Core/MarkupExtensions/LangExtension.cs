using System;
using System.Resources;
using System.Windows.Markup;

namespace NLClientApp.Core.MarkupExtensions
{
	// {Lang Id} in XAML: the text of Id from the string table Core/Lang.restext
	public class LangExtension : MarkupExtension
	{
		static readonly ResourceManager Strings = new ResourceManager("NLClientApp.Core.Lang", typeof(LangExtension).Assembly);

		public LangExtension(string id) => Id = id;

		public string Id { get; set; }

		// Shows the ids instead of the texts, so that a translator sees which string stands where
		public static bool DebugMode { get; set; }

		public static string GetString(string id) => DebugMode ? id : Strings.GetString(id) ?? id;

		public override object ProvideValue(IServiceProvider serviceProvider) => GetString(Id);
	}
}
