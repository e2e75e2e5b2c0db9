/*
 * Shows the service connection: two text blocks are paired with the host name and the connection
 * state of the NLClient passed in.
 */
using NetLimiter.Service;
using NLClientApp.Core.Options;
using System.Windows.Controls;

namespace NLClientApp.Modules
{
	public class OptionsServiceGeneral : OptionsPage
	{
		public OptionsServiceGeneral(NLClient client)
		{
			Add("OptionsHost", new TextBlock(), TextBlock.TextProperty, client, nameof(NLClient.HostName));
			Add("OptionsConnected", new TextBlock(), TextBlock.TextProperty, client, nameof(NLClient.IsConnected));
		}
	}
}
